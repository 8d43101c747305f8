-- Contracts: the project's Contract/Invoices tab, the contract list and statuses, a contract's funds.

-- A fund source as one line of text: fiscal year, fund number and source (ProjectData.GetFundItem, contract funds).
CREATE FUNCTION usfFundingItem1 (@FundID int)
RETURNS nvarchar(200)
AS
BEGIN
	DECLARE @Item nvarchar(200)
	SELECT @Item = Y.Years + ' ' + ISNULL(F.FundNumber, '') + ' ' + ISNULL(F.Source, '')
	FROM FundingSource F INNER JOIN FiscalYear Y ON Y.FiscalYearId = F.FiscalYearID
	WHERE F.FundID = @FundID
	RETURN @Item
END
GO

-- The text of an alert for a due date that is within 90 days or passed, else NULL.
CREATE FUNCTION ContractAlert (@DueDate datetime)
RETURNS nvarchar(50)
AS
BEGIN
	IF @DueDate IS NULL OR DATEDIFF(day, GETDATE(), @DueDate) > 90
		RETURN NULL
	IF @DueDate < GETDATE()
		RETURN 'Passed ' + CONVERT(nvarchar(10), @DueDate, 101)
	RETURN 'Due ' + CONVERT(nvarchar(10), @DueDate, 101)
END
GO

-- ContractData.GetAllContractLog: the project's contracts in the column order of Contracts.cs InitializeLayout.
-- The total is the funds' contracted amounts, the balance that less the invoiced amounts.
CREATE PROCEDURE ContractLogByProject
	@ProjectId int
AS
	SELECT C.ContractNumber, O.Organization, S.StatusCode,
		ISNULL((SELECT SUM(F.ContractedAmount) FROM ContractFund F WHERE F.ContractId = C.ContractId), 0) AS ContractTotal,
		ISNULL((SELECT SUM(F.ContractedAmount) FROM ContractFund F WHERE F.ContractId = C.ContractId), 0)
			- ISNULL((SELECT SUM(I.Amount) FROM InvoiceDetail I WHERE I.ContractId = C.ContractId), 0) AS Balance,
		C.AreContractsConditionMet, C.ExecutionDate, C.CompletionDate, C.TerminationDate,
		CASE WHEN C.TerminationDate IS NULL THEN dbo.ContractAlert(C.CompletionDate) END AS ExpirationAlert,
		dbo.ContractAlert((SELECT MIN(F.LiquidationDate) FROM ContractFund F WHERE F.ContractId = C.ContractId)) AS LiquidationAlert,
		dbo.ContractAlert((SELECT MIN(R.DueDate) FROM Repayment R WHERE R.ContractId = C.ContractId AND R.RepaymentDate IS NULL)) AS RepaymentAlert,
		C.IsMonitoringRequired,
		CASE WHEN C.IsMonitoringRequired = 1 THEN dbo.ContractAlert((SELECT MIN(V.VisitDate) FROM MonitoringVisit V WHERE V.ContractId = C.ContractId AND V.OutcomeId IS NULL)) END AS MonitoringAlert,
		(SELECT TOP 1 M.OutcomeCode FROM MonitoringVisit V INNER JOIN MonitorOutcome M ON M.OutcomeId = V.OutcomeId
			WHERE V.ContractId = C.ContractId ORDER BY V.VisitDate DESC) AS LastMonitoringOutcome,
		T.TypeCode, C.ContractId, '0' AS DirtyFlag
	FROM ContractDetails C
		LEFT JOIN Organization O ON O.OrgID = C.OrgId
		LEFT JOIN ContractStatus S ON S.ContractStatusId = C.ContractStatusId
		LEFT JOIN ContractType T ON T.ContractTypeId = C.ContractTypeId
	WHERE C.ProjectId = @ProjectId
	ORDER BY C.ContractNumber
GO

-- ContractData.GetContractList: every contract number (AmendmentsLog's contract combo).
CREATE PROCEDURE ContractList
AS
	SELECT ContractId, ContractNumber FROM ContractDetails ORDER BY ContractNumber
GO

-- ContractData.GetContractStatus: value, then text (CompleteContractLog's status list).
CREATE PROCEDURE ContractStatusList
AS
	SELECT ContractStatusId, StatusCode FROM ContractStatus ORDER BY StatusCode
GO

-- ContractData.GetContractFunds: the contract's funds with the balance left on each, and the empty
-- substitution columns FundSubstitute edits (DisencumberAmount, NewFundId, DirtyFlag).
CREATE PROCEDURE ContractFundsByContract
	@ContractId int
AS
	SELECT F.ContractFundId, F.FundId, dbo.usfFundingItem1(F.FundId) AS FundingItem,
		F.ContractedAmount - ISNULL((SELECT SUM(I.Amount) FROM InvoiceDetail I WHERE I.ContractId = F.ContractId AND I.FundId = F.FundId), 0) AS BalanceToDate,
		CAST(0 AS money) AS DisencumberAmount, CAST(NULL AS int) AS NewFundId, F.LiquidationDate, F.ContractId,
		'0' AS DirtyFlag, F.ContractedAmount
	FROM ContractFund F
	WHERE F.ContractId = @ContractId
	ORDER BY F.ContractFundId
GO
