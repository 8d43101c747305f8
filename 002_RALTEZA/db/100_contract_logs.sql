-- The contract logs (AmendmentsLog, CompleteContractLog) and fund substitution (FundSubstitute).

-- ContractData.GetAmendmentLog: every contract with its log entries, in the column order of AmendmentsLog.
-- A contract without any Amendment row is listed once with a NULL AmendmentId (a new contract); saving that
-- row adds its entry (AmendmentNumber NULL). Rows whose RemoveRow is set are left out.
CREATE PROCEDURE AmendmentLog
AS
	SELECT C.ContractNumber, A.AmendmentNumber, T.TypeCode, O.Organization, P.ProjectName, S.StatusCode,
		ISNULL(A.ProjectManagerId, C.ProjectManagerId) AS ProjectManagerId,
		A.LegalDate, A.ProofreaderDate, A.GranteeDate, A.ReturnedDate, A.ExecutedDate, A.DGSDateTo, A.DGSDateFrom,
		A.ControllerDate, A.FinalDate, A.RegisteredDate, ISNULL(A.RemoveRow, 0) AS RemoveRow, ISNULL(A.Flag, 0) AS Flag,
		A.Notes, A.AmendmentId, C.ContractId, '0' AS DirtyFlag
	FROM ContractDetails C
		INNER JOIN Project P ON P.ProjectId = C.ProjectId
		LEFT JOIN Amendment A ON A.ContractId = C.ContractId
		LEFT JOIN Organization O ON O.OrgID = C.OrgId
		LEFT JOIN ContractType T ON T.ContractTypeId = C.ContractTypeId
		LEFT JOIN ContractStatus S ON S.ContractStatusId = C.ContractStatusId
	WHERE ISNULL(A.RemoveRow, 0) = 0
	ORDER BY C.ContractNumber, A.AmendmentNumber
GO

-- ProjectData.GetProjectListRange (AmendmentsLog's project numbers): the statuses named in the comma list ("0,2"),
-- then their projects; the caller reads the second result set.
CREATE PROCEDURE ProjectListRange
	@StatusList nvarchar(100)
AS
	SELECT StatusId, Status FROM ProjectStatus
	WHERE ',' + REPLACE(@StatusList, ' ', '') + ',' LIKE '%,' + CAST(StatusId AS nvarchar(10)) + ',%'
	SELECT ProjectId, FileNumber, ProjectName FROM Project
	WHERE ',' + REPLACE(@StatusList, ' ', '') + ',' LIKE '%,' + CAST(StatusId AS nvarchar(10)) + ',%'
	ORDER BY FileNumber
GO

-- ContractData.AmendmentLogUpdate: the tracking dates, flags, notes and manager of one log row.
CREATE PROCEDURE AmendmentLogUpdate
	@ContractId int,
	@AmendmentId int,
	@LegalDate datetime,
	@ProofreaderDate datetime,
	@GranteeDate datetime,
	@ReturnedDate datetime,
	@ExecutedDate datetime,
	@DGSDateTo datetime,
	@DGSDateFrom datetime,
	@ControllerDate datetime,
	@FinalDate datetime,
	@RegisteredDate datetime,
	@RemoveRow bit,
	@Flag bit,
	@Notes nvarchar(500),
	@ProjectManagerId int
AS
	IF @AmendmentId IS NULL
	BEGIN
		INSERT INTO Amendment (ContractId) VALUES (@ContractId)
		SET @AmendmentId = SCOPE_IDENTITY()
	END
	UPDATE Amendment SET LegalDate = @LegalDate, ProofreaderDate = @ProofreaderDate, GranteeDate = @GranteeDate,
		ReturnedDate = @ReturnedDate, ExecutedDate = @ExecutedDate, DGSDateTo = @DGSDateTo, DGSDateFrom = @DGSDateFrom,
		ControllerDate = @ControllerDate, FinalDate = @FinalDate, RegisteredDate = @RegisteredDate,
		RemoveRow = @RemoveRow, Flag = @Flag, Notes = @Notes, ProjectManagerId = @ProjectManagerId
	WHERE AmendmentId = @AmendmentId
GO

-- ContractData.AmendmentDelete
CREATE PROCEDURE AmendmentDelete
	@AmendmentId int
AS
	DELETE FROM Amendment WHERE AmendmentId = @AmendmentId
GO

-- ContractData.GetCompleteContractLog: the contracts that ended (terminated or completed) in the last 20 years,
-- by position as CompleteContractLog reads them: 7 holds the status id, 11 the manager id, 14 the DirtyFlag.
CREATE PROCEDURE CompleteContractLog
AS
	SELECT C.ContractId, C.ContractNumber, O.Organization, P.ProjectName,
		ISNULL(C.TerminationDate, C.CompletionDate) AS TermDate,
		CASE WHEN C.IsMonitoringRequired = 1 THEN dbo.ContractAlert((SELECT MIN(V.VisitDate) FROM MonitoringVisit V
			WHERE V.ContractId = C.ContractId AND V.OutcomeId IS NULL)) END AS MonitoringAlert,
		C.LastClaimScheduleDate, C.ContractStatusId AS StatusCode,
		(SELECT MIN(T.ProjectType) FROM Project_ProjectType PT INNER JOIN ProjectType T ON T.ProjectTypeId = PT.ProjectTypeId
			WHERE PT.ProjectId = C.ProjectId) AS ProjectType,
		(SELECT MIN(R.Region) FROM Project_ProjectRegion PR INNER JOIN ProjectRegion R ON R.RegionId = PR.RegionId
			WHERE PR.ProjectId = C.ProjectId) AS Region,
		(SELECT MIN(N.CountyName) FROM Project_ProjectCounty PC INNER JOIN ProjectCounty N ON N.CountyId = PC.CountyId
			WHERE PC.ProjectId = C.ProjectId) AS County,
		C.ProjectManagerId, C.isFlagged, C.FlagNote, '0' AS DirtyFlag
	FROM ContractDetails C
		INNER JOIN Project P ON P.ProjectId = C.ProjectId
		LEFT JOIN Organization O ON O.OrgID = C.OrgId
	WHERE ISNULL(C.TerminationDate, C.CompletionDate) < GETDATE()
		AND ISNULL(C.TerminationDate, C.CompletionDate) >= DATEADD(year, -20, GETDATE())
	ORDER BY C.ContractNumber
GO

-- ContractData.CompleteContractUpdate: the row count tells the caller it worked.
CREATE PROCEDURE CompleteContractUpdate
	@ContractId int,
	@ContractStatusId int,
	@ProjectManagerId int,
	@isFlagged bit,
	@FlagNote nvarchar(100)
AS
	UPDATE ContractDetails SET ContractStatusId = @ContractStatusId, ProjectManagerId = @ProjectManagerId,
		isFlagged = @isFlagged, FlagNote = @FlagNote
	WHERE ContractId = @ContractId
GO

-- ContractData.ProjectProjectManagerInsert: the contract's manager becomes one of its project's managers.
CREATE PROCEDURE ProjectProjectManagerInsert
	@ContractId int
AS
	INSERT INTO Project_ProjectManager (ProjectId, ProjectManagerId)
	SELECT C.ProjectId, C.ProjectManagerId FROM ContractDetails C
	WHERE C.ContractId = @ContractId AND C.ProjectManagerId IS NOT NULL
		AND NOT EXISTS (SELECT * FROM Project_ProjectManager M WHERE M.ProjectId = C.ProjectId AND M.ProjectManagerId = C.ProjectManagerId)
GO

-- ContractData.ContractFundUpdate: the balance is not stored (the contracted amount less the fund's invoices).
-- A contract fund that is gone fails, so the substitution rolls back.
CREATE PROCEDURE ContractFundUpdate
	@ContractFundId int,
	@FundId int,
	@ContractedAmount money,
	@BalanceToDate money,
	@LiquidationDate datetime,
	@DisencumberAmount money,
	@IsSubstitute bit
AS
	UPDATE ContractFund SET FundId = @FundId, ContractedAmount = @ContractedAmount, LiquidationDate = @LiquidationDate,
		DisencumberAmount = @DisencumberAmount, IsSubstitute = @IsSubstitute
	WHERE ContractFundId = @ContractFundId
	IF @@ROWCOUNT = 0
		RAISERROR('The contract fund %d does not exist.', 16, 1, @ContractFundId)
GO

-- ContractData.ContractFundInsert
CREATE PROCEDURE ContractFundInsert
	@FundId int,
	@ContractedAmount money,
	@BalanceToDate money,
	@LiquidationDate datetime,
	@DisencumberAmount money,
	@ContractId int,
	@IsSubstitute bit
AS
	INSERT INTO ContractFund (ContractId, FundId, ContractedAmount, LiquidationDate, DisencumberAmount, IsSubstitute)
	VALUES (@ContractId, @FundId, @ContractedAmount, @LiquidationDate, @DisencumberAmount, @IsSubstitute)
GO

-- ContractData.InvoiceDetailInsert: the values in the order of the InvoiceDetail columns; the dates come as text.
CREATE PROCEDURE InvoiceDetailInsert
	@ContractId int,
	@InvoiceDate datetime,
	@Amount money,
	@InvoiceNumber nvarchar(50),
	@ApprovedDate datetime,
	@ReceivedDate datetime,
	@IsAdvance int,
	@IsFinal int,
	@RetentionPercent decimal(18,2),
	@IsRetentionReleased int,
	@Balance money,
	@SentToAccountingDate datetime,
	@AccountingApprovedDate datetime,
	@PaidDate datetime,
	@WarrantNumber nvarchar(50),
	@PeriodFrom datetime,
	@PeriodTo datetime,
	@Comments nvarchar(500),
	@ReturnedDate datetime,
	@InvoiceStatus nvarchar(10),
	@FundId int,
	@Reason nvarchar(500),
	@DisencumberAmount money
AS
	INSERT INTO InvoiceDetail (ContractId, InvoiceDate, Amount, InvoiceNumber, ApprovedDate, ReceivedDate, IsAdvance, IsFinal,
		RetentionPercent, IsRetentionReleased, Balance, SentToAccountingDate, AccountingApprovedDate, PaidDate, WarrantNumber,
		PeriodFrom, PeriodTo, Comments, ReturnedDate, InvoiceStatus, FundId, Reason, DisencumberAmount)
	VALUES (@ContractId, @InvoiceDate, @Amount, @InvoiceNumber, @ApprovedDate, @ReceivedDate, @IsAdvance, @IsFinal,
		@RetentionPercent, @IsRetentionReleased, @Balance, @SentToAccountingDate, @AccountingApprovedDate, @PaidDate, @WarrantNumber,
		@PeriodFrom, @PeriodTo, @Comments, @ReturnedDate, @InvoiceStatus, @FundId, @Reason, @DisencumberAmount)
GO

-- ProjectFundingData.GetFundSelectionList: the fund sources in the column order of FundSubstitute's drop-down
-- (0 FundID, 1 FY, 2 FundingItem, 3 Source/Nickname, 4 ProgramName, 5 SubAccount; 6-8 hidden).
CREATE PROCEDURE FundSelectionList
	@ActiveOnly bit
AS
	SELECT F.FundID, Y.Years AS FY, dbo.usfFundingItem1(F.FundID) AS FundingItem,
		F.SourceNickname, F.ProgramName, F.SubAccount,
		F.LiquidDate, F.IsActive, F.FiscalYearID
	FROM FundingSource F INNER JOIN FiscalYear Y ON Y.FiscalYearId = F.FiscalYearID
	WHERE @ActiveOnly = 0 OR F.IsActive = 1
	ORDER BY Y.Years, F.FundNumber
GO

-- ProjectFundingData.GetFundingSourceAuthorizations: the project's authorizations with their reservation on the fund.
CREATE PROCEDURE FundingSourceAuthorizations
	@ProjectId int,
	@FundId int
AS
	SELECT A.AuthorizationId, A.AuthorizationTypeId, T.AuthorizationType, A.AuthorizationDate, R.Amount,
		CAST(0 AS money) AS SubstitutedAmount, R.CreatedBy, '0' AS DirtyFlag, R.ReservEncumbID, R.ReserveDate,
		R.GrantAmount, R.ReimbTypeId, R.GrantSource
	FROM ReservEncumb R
		INNER JOIN [Authorization] A ON A.AuthorizationId = R.AuthorizationId
		LEFT JOIN AuthorizationType T ON T.AuthorizationTypeId = A.AuthorizationTypeId
	WHERE A.ProjectId = @ProjectId AND R.FundId = @FundId
	ORDER BY A.AuthorizationDate
GO

-- ProjectFundingData.ReservEncumbInsert: the reimbursement type comes as text, empty for none.
CREATE PROCEDURE ReservEncumbInsert
	@FundId int,
	@AuthorizationId int,
	@ReserveDate datetime,
	@Amount money,
	@GrantAmount money,
	@ReimbTypeId nvarchar(10),
	@GrantSource nvarchar(100)
AS
	INSERT INTO ReservEncumb (FundId, AuthorizationId, ReserveDate, Amount, GrantAmount, ReimbTypeId, GrantSource)
	VALUES (@FundId, @AuthorizationId, @ReserveDate, @Amount, @GrantAmount, NULLIF(@ReimbTypeId, ''), @GrantSource)
GO

-- ProjectFundingData.ReservEncumbUpdate: a reservation that is gone fails, so the substitution rolls back.
CREATE PROCEDURE ReservEncumbUpdate
	@ReservEncumbID int,
	@FundId int,
	@AuthorizationId int,
	@ReserveDate datetime,
	@Amount money,
	@GrantAmount money,
	@ReimbTypeId nvarchar(10),
	@GrantSource nvarchar(100)
AS
	UPDATE ReservEncumb SET FundId = @FundId, AuthorizationId = @AuthorizationId, ReserveDate = @ReserveDate, Amount = @Amount,
		GrantAmount = @GrantAmount, ReimbTypeId = NULLIF(@ReimbTypeId, ''), GrantSource = @GrantSource
	WHERE ReservEncumbID = @ReservEncumbID
	IF @@ROWCOUNT = 0
		RAISERROR('The reservation %d does not exist.', 16, 1, @ReservEncumbID)
GO
