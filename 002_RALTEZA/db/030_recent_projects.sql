-- The projects each user opened last (UserData.GetRecentProjects / InsertRecentProjects).

CREATE TABLE RecentProject (
	RecentProjectId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	UserName nvarchar(50) NOT NULL,
	ProjectId int NOT NULL,
	LastOpened datetime NOT NULL
)
GO

-- The user's ten most recently opened projects, the latest first.
CREATE PROCEDURE RecentProjectGet
	@UserName nvarchar(50)
AS
	SELECT TOP 10 p.ProjectId, p.FileNumber, p.ProjectName, r.LastOpened
	FROM RecentProject r
	INNER JOIN Project p ON p.ProjectId = r.ProjectId
	WHERE r.UserName = @UserName
	ORDER BY r.LastOpened DESC, r.RecentProjectId DESC
GO

-- Records that the user opened the project now; a project appears once per user.
CREATE PROCEDURE RecentProjectInsert
	@UserName nvarchar(50),
	@ProjectId int
AS
	DELETE FROM RecentProject WHERE UserName = @UserName AND ProjectId = @ProjectId
	INSERT INTO RecentProject (UserName, ProjectId, LastOpened) VALUES (@UserName, @ProjectId, GETDATE())
GO
