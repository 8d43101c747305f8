-- The project window's Funding, Images, Links and Related Projects tabs (FundingData, ResourceData,
-- RelatedProjectData). Values come as the client passes them: amounts as strings into money parameters.

-- Funding tab: a project's authorizations, DirtyFlag first for the editing grid.
CREATE PROCEDURE AuthorizationsByProject
	@ProjectId int
AS
	SELECT 0 AS DirtyFlag, a.AuthorizationId, a.AuthorizationTypeId, a.AuthYear, a.AuthMonth, a.Amount, a.Notes
	FROM [Authorization] a
	WHERE a.ProjectId = @ProjectId
	ORDER BY a.AuthYear, a.AuthorizationId
GO

CREATE PROCEDURE AuthorizationInsert
	@ProjectId int,
	@AuthorizationTypeId int,
	@AuthYear smallint,
	@AuthMonth nvarchar(10),
	@Amount money,
	@Notes nvarchar(max)
AS
	INSERT INTO [Authorization] (ProjectId, AuthorizationTypeId, AuthYear, AuthMonth, Amount, Notes)
	VALUES (@ProjectId, @AuthorizationTypeId, @AuthYear, @AuthMonth, @Amount, @Notes)
GO

-- Notes come before the amount here, as FundingData.AuthorizationUpdate passes them.
CREATE PROCEDURE AuthorizationUpdate
	@AuthorizationId int,
	@AuthorizationTypeId int,
	@AuthYear smallint,
	@AuthMonth nvarchar(10),
	@Notes nvarchar(max),
	@Amount money
AS
	UPDATE [Authorization]
	SET AuthorizationTypeId = @AuthorizationTypeId, AuthYear = @AuthYear, AuthMonth = @AuthMonth, Notes = @Notes, Amount = @Amount
	WHERE AuthorizationId = @AuthorizationId
GO

CREATE PROCEDURE AuthorizationById
	@AuthorizationId int
AS
	SELECT AuthorizationId, ProjectId, AuthorizationTypeId, AuthYear, AuthMonth, Amount, Notes
	FROM [Authorization]
	WHERE AuthorizationId = @AuthorizationId
GO

CREATE PROCEDURE AuthorizationDelete
	@AuthorizationId int
AS
	DELETE FROM [Authorization] WHERE AuthorizationId = @AuthorizationId
GO

-- Funding tab: a project's matching funds, one organization each.
CREATE PROCEDURE MatchingFundByProject
	@ProjectId int
AS
	SELECT 0 AS DirtyFlag, MatchingFundId, OrgId, Amount
	FROM MatchingFund
	WHERE ProjectId = @ProjectId
	ORDER BY MatchingFundId
GO

CREATE PROCEDURE MatchingFundInsert
	@ProjectId int,
	@OrgId int,
	@Amount money
AS
	INSERT INTO MatchingFund (ProjectId, OrgId, Amount) VALUES (@ProjectId, @OrgId, @Amount)
GO

CREATE PROCEDURE MatchingFundById
	@MatchingFundId int
AS
	SELECT MatchingFundId, ProjectId, OrgId, Amount FROM MatchingFund WHERE MatchingFundId = @MatchingFundId
GO

CREATE PROCEDURE MatchingFundEdit
	@MatchingFundId int,
	@OrgId int,
	@Amount money
AS
	UPDATE MatchingFund SET OrgId = @OrgId, Amount = @Amount WHERE MatchingFundId = @MatchingFundId
GO

CREATE PROCEDURE MatchingFundDelete
	@MatchingFundId int
AS
	DELETE FROM MatchingFund WHERE MatchingFundId = @MatchingFundId
GO

-- One row: the authorized total, the matching total and their sum.
CREATE PROCEDURE FundingTotals
	@ProjectId int
AS
	DECLARE @Authorized money
	DECLARE @Matching money
	SELECT @Authorized = ISNULL(SUM(Amount), 0) FROM [Authorization] WHERE ProjectId = @ProjectId
	SELECT @Matching = ISNULL(SUM(Amount), 0) FROM MatchingFund WHERE ProjectId = @ProjectId
	SELECT @Authorized AS AuthorizedTotal, @Matching AS MatchingTotal, @Authorized + @Matching AS ProjectTotal
GO

-- Images tab. ImageInsert reports its row count (ResourceData.ImageInsert returns it), so no NOCOUNT.
CREATE PROCEDURE ImageInsert
	@ProjectId int,
	@Name nvarchar(255),
	@Image varbinary(max)
AS
	INSERT INTO ProjectImage (ProjectId, Name, Image) VALUES (@ProjectId, @Name, @Image)
GO

CREATE PROCEDURE ImageList
	@ProjectId int
AS
	SELECT ImageId, Name, Caption, ImageCredit FROM ProjectImage WHERE ProjectId = @ProjectId ORDER BY Name, ImageId
GO

CREATE PROCEDURE ImageById
	@ImageId int
AS
	SELECT ImageId, ProjectId, Name, Image, Caption, ImageCredit FROM ProjectImage WHERE ImageId = @ImageId
GO

CREATE PROCEDURE ImageCaptionUpdate
	@ImageId int,
	@Caption nvarchar(500),
	@ImageCredit nvarchar(255)
AS
	UPDATE ProjectImage SET Caption = @Caption, ImageCredit = @ImageCredit WHERE ImageId = @ImageId
GO

CREATE PROCEDURE ImageReplace
	@ImageId int,
	@Image varbinary(max)
AS
	UPDATE ProjectImage SET Image = @Image WHERE ImageId = @ImageId
GO

CREATE PROCEDURE ImageUpdateName
	@ImageId int,
	@Name nvarchar(255)
AS
	UPDATE ProjectImage SET Name = @Name WHERE ImageId = @ImageId
GO

CREATE PROCEDURE ImageDelete
	@ImageId int
AS
	DELETE FROM ProjectImage WHERE ImageId = @ImageId
GO

-- Links tab: the Open column is the text of the grid's button column.
CREATE PROCEDURE LinkList
	@ProjectId int
AS
	SELECT LinkId, 'Open' AS [Open], FilePath, Description FROM ProjectLink WHERE ProjectId = @ProjectId ORDER BY LinkId
GO

CREATE PROCEDURE LinkInsert
	@ProjectId int,
	@FilePath nvarchar(500),
	@Description nvarchar(500)
AS
	INSERT INTO ProjectLink (ProjectId, FilePath, Description) VALUES (@ProjectId, @FilePath, @Description)
GO

CREATE PROCEDURE LinkDescriptionUpdate
	@LinkId int,
	@Description nvarchar(500)
AS
	UPDATE ProjectLink SET Description = @Description WHERE LinkId = @LinkId
GO

CREATE PROCEDURE LinkDelete
	@LinkId int
AS
	DELETE FROM ProjectLink WHERE LinkId = @LinkId
GO

-- Related Projects tab: the projects this project names, with the related project's number and name.
CREATE PROCEDURE RelatedProjectList
	@ProjectId int
AS
	SELECT 0 AS DirtyFlag, rp.RecordId, rp.RelatedProjectId, p.FileNumber, p.ProjectName, rp.RelTypeId, rp.Notes
	FROM RelatedProject rp
	INNER JOIN Project p ON p.ProjectId = rp.RelatedProjectId
	WHERE rp.ProjectId = @ProjectId
	ORDER BY p.FileNumber
GO

CREATE PROCEDURE RelatedProjectInsert
	@ProjectId int,
	@RelatedProjectId int,
	@Notes nvarchar(500),
	@RelTypeId int
AS
	INSERT INTO RelatedProject (ProjectId, RelatedProjectId, Notes, RelTypeId) VALUES (@ProjectId, @RelatedProjectId, @Notes, @RelTypeId)
GO

CREATE PROCEDURE RelatedProjectUpdate
	@RecordId int,
	@RelatedProjectId int,
	@Notes nvarchar(500),
	@RelTypeId int
AS
	UPDATE RelatedProject SET RelatedProjectId = @RelatedProjectId, Notes = @Notes, RelTypeId = @RelTypeId WHERE RecordId = @RecordId
GO

CREATE PROCEDURE RelatedProjectById
	@RecordId int
AS
	SELECT RecordId, ProjectId, RelatedProjectId, Notes, RelTypeId FROM RelatedProject WHERE RecordId = @RecordId
GO

CREATE PROCEDURE RelatedProjectDelete
	@RecordId int
AS
	DELETE FROM RelatedProject WHERE RecordId = @RecordId
GO

CREATE PROCEDURE RelatedProjectDelete_new
	@ProjectId int,
	@RelatedProjectId int
AS
	DELETE FROM RelatedProject WHERE ProjectId = @ProjectId AND RelatedProjectId = @RelatedProjectId
GO
