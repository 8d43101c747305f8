-- Projects and their status lookup: what listing, finding and opening a project read.

-- StatusId 0..3 are hard-coded in ProjectForm (Active, Inactive, Complete, Closed).
CREATE TABLE ProjectStatus (
	StatusId int NOT NULL PRIMARY KEY,
	Status nvarchar(50) NOT NULL
)
GO

INSERT INTO ProjectStatus (StatusId, Status) VALUES (0, 'Active')
INSERT INTO ProjectStatus (StatusId, Status) VALUES (1, 'Inactive')
INSERT INTO ProjectStatus (StatusId, Status) VALUES (2, 'Complete')
INSERT INTO ProjectStatus (StatusId, Status) VALUES (3, 'Closed')
GO

CREATE TABLE Project (
	ProjectId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	FileNumber nvarchar(50) NOT NULL UNIQUE,
	ProjectName nvarchar(100) NOT NULL,
	StatusId int NOT NULL DEFAULT 0,
	StatusDate datetime NOT NULL DEFAULT GETDATE(),
	Summary nvarchar(300) NOT NULL DEFAULT '',
	Description nvarchar(max) NOT NULL DEFAULT '',
	Latitude decimal(9,6) NULL,
	Longitude decimal(9,6) NULL,
	LocationDescription nvarchar(100) NULL,
	Acreage decimal(18,2) NOT NULL DEFAULT 0,
	SquareMiles decimal(18,2) NOT NULL DEFAULT 0,
	TrailMiles decimal(18,2) NOT NULL DEFAULT 0,
	TrailLinearFeet decimal(18,2) NOT NULL DEFAULT 0,
	CCTmiles decimal(18,2) NOT NULL DEFAULT 0,
	CCTLinearFeet decimal(18,2) NOT NULL DEFAULT 0,
	StreamMiles decimal(18,2) NOT NULL DEFAULT 0,
	StreamLinearFeet decimal(18,2) NOT NULL DEFAULT 0,
	ProjectNotes nvarchar(4000) NOT NULL DEFAULT '',
	APNNumber nvarchar(100) NOT NULL DEFAULT '',
	CurrentPM int NULL,
	DateCompleted datetime NULL,
	IsWebsite bit NOT NULL DEFAULT 0,
	DynamicDD1 nvarchar(50) NULL,
	DynamicDD2 nvarchar(50) NULL,
	LastModified datetime NOT NULL DEFAULT GETDATE(),
	CreationDate datetime NOT NULL DEFAULT GETDATE(),
	Locked bit NOT NULL DEFAULT 0
)
GO

-- ProjectData.GetProjectName: the project's name, no row when there is no such project.
CREATE PROCEDURE ProjectGetName
	@ProjectId int
AS
	SELECT ProjectName FROM Project WHERE ProjectId = @ProjectId
GO

-- ProjectData.GetProjectIDByFileNumber: the project's id, no row when the number is unknown.
CREATE PROCEDURE ProjectByFileNumber
	@FileNumber nvarchar(50)
AS
	SELECT ProjectId FROM Project WHERE FileNumber = @FileNumber
GO

-- CodeTableAdmin (Project Status): a new status takes the next id, as the ids are not an identity.
CREATE PROCEDURE ProjectStatusInsert
	@Status nvarchar(50)
AS
	INSERT INTO ProjectStatus (StatusId, Status)
	SELECT ISNULL(MAX(StatusId), -1) + 1, @Status FROM ProjectStatus
GO

-- CodeTableAdmin (Project Status): renames a status.
CREATE PROCEDURE ProjectStatusUpdate
	@Status nvarchar(50),
	@StatusId int
AS
	UPDATE ProjectStatus SET Status = @Status WHERE StatusId = @StatusId
GO
