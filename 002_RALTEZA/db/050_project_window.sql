-- The project window (ProjectForm), its editor (ProjectCreateOrUpdate) and its Strategic Objectives tab:
-- ProjectData's project core and ProjectObjectiveData.

-- An objective as the lists show it: "number: short name".
CREATE VIEW vwProjectObjectiveSelectionList AS
	SELECT ObjectiveID, ObjectiveNumber + ': ' + ObjectiveShortName AS Objective, UnitOfMeasurement, SortOrder, IsActive
	FROM ProjectObjective
GO

CREATE VIEW vwProject_ProjectObjective AS
	SELECT ppo.RecordID, ppo.ProjectID, ppo.ObjectiveID, po.Objective, ppo.NumberOfUnits, po.UnitOfMeasurement, po.SortOrder
	FROM Project_ProjectObjective ppo
	INNER JOIN vwProjectObjectiveSelectionList po ON po.ObjectiveID = ppo.ObjectiveID
GO

-- ProjectData.GetProject: the project, then its lists in the order GetProject names them. Every list
-- but ProjectFunds, ContractManager and DynamicMultiSelect1 carries the ProjectId its relation needs,
-- and the id of each entry, which the editor checks.
CREATE PROCEDURE ProjectGet
	@ProjectId int
AS
	SELECT * FROM Project WHERE ProjectId = @ProjectId

	SELECT pa.ProjectId, a.AttorneyId, a.[Name]
	FROM Project_ProjectAttorney pa INNER JOIN ProjectAttorney a ON a.AttorneyId = pa.AttorneyId
	WHERE pa.ProjectId = @ProjectId ORDER BY a.[Name]

	SELECT pc.ProjectId, c.CountyId, c.CountyName
	FROM Project_ProjectCounty pc INNER JOIN ProjectCounty c ON c.CountyId = pc.CountyId
	WHERE pc.ProjectId = @ProjectId ORDER BY c.CountyName

	SELECT pc.ProjectId, c.CityId, c.CityName
	FROM Project_ProjectCity pc INNER JOIN ProjectCity c ON c.CityId = pc.CityId
	WHERE pc.ProjectId = @ProjectId ORDER BY c.CityName

	SELECT pm.ProjectId, s.ProjectManagerId, s.[Name]
	FROM Project_ProjectManager pm INNER JOIN ProjectStaff s ON s.ProjectManagerId = pm.ProjectManagerId
	WHERE pm.ProjectId = @ProjectId ORDER BY s.[Name]

	SELECT pp.ProjectId, t.ProgramTypeId, t.ProgramType
	FROM Project_ProjectProgramType pp INNER JOIN ProjectProgramType t ON t.ProgramTypeId = pp.ProgramTypeId
	WHERE pp.ProjectId = @ProjectId ORDER BY t.ProgramType

	SELECT pr.ProjectId, r.RegionId, r.Region
	FROM Project_ProjectRegion pr INNER JOIN ProjectRegion r ON r.RegionId = pr.RegionId
	WHERE pr.ProjectId = @ProjectId ORDER BY r.Region

	SELECT pt.ProjectId, t.ProjectTypeId, t.ProjectType
	FROM Project_ProjectType pt INNER JOIN ProjectType t ON t.ProjectTypeId = pt.ProjectTypeId
	WHERE pt.ProjectId = @ProjectId ORDER BY t.ProjectType

	SELECT pd.ProjectID AS ProjectId, d.AssemblyDistrictId, d.AssemblyDistrictNumber
	FROM Project_AssemblyDistrict pd INNER JOIN ProjectAssemblyDistrict d ON d.AssemblyDistrictId = pd.AssemblyDistrictId
	WHERE pd.ProjectID = @ProjectId ORDER BY d.AssemblyDistrictNumber

	SELECT pd.ProjectID AS ProjectId, d.StateSenateDistrictId AS SenateDistrictId, d.StateSenateDistrictNumber AS SenateDistrictNumber
	FROM Project_SenateDistrict pd INNER JOIN ProjectStateSenateDistrict d ON d.StateSenateDistrictId = pd.SenateDistrictId
	WHERE pd.ProjectID = @ProjectId ORDER BY d.StateSenateDistrictNumber

	SELECT pd.ProjectID AS ProjectId, d.CongressionalDistrictId, d.CongressionalDistrictNumber
	FROM Project_CongressionalDistrict pd INNER JOIN ProjectCongressionalDistrict d ON d.CongressionalDistrictId = pd.CongressionalDistrictId
	WHERE pd.ProjectID = @ProjectId ORDER BY d.CongressionalDistrictNumber

	SELECT ProjectId, AuthorizationId, Amount FROM [Authorization] WHERE ProjectId = @ProjectId

	SELECT pw.ProjectId, w.WatershedId, w.Watershed
	FROM Project_ProjectWatershed pw INNER JOIN ProjectWatershed w ON w.WatershedId = pw.WatershedId
	WHERE pw.ProjectId = @ProjectId ORDER BY w.Watershed

	SELECT ppo.ProjectID AS ProjectId, ppo.ObjectiveID, ppo.Objective
	FROM vwProject_ProjectObjective ppo
	WHERE ppo.ProjectID = @ProjectId ORDER BY ppo.SortOrder

	SELECT DISTINCT c.ProjectId, s.ProjectManagerId, s.[Name]
	FROM ContractDetails c INNER JOIN ProjectStaff s ON s.ProjectManagerId = c.ProjectManagerId
	WHERE c.ProjectId = @ProjectId

	SELECT p.ProjectId, d.Code, d.DisplayName
	FROM Project_ProjectDynamicMultiSelect1 p
	INNER JOIN DynamicMultiSelectMaster m ON m.TableName = 'Project_ProjectDynamicMultiSelect1'
	INNER JOIN DynamicMultiSelectDetail d ON d.Id = m.MultiSelectId AND d.Code = p.Code
	WHERE p.ProjectId = @ProjectId ORDER BY d.DisplayName
GO

-- The organizations that hold the Grantee role on the project (set on the Project Contacts tab).
CREATE PROCEDURE ProjectGrantees
	@ProjectId int
AS
	SELECT DISTINCT o.OrgID, o.Organization
	FROM Org_ProjectRole opr
	INNER JOIN ProjectRole r ON r.ProjectRoleId = opr.ProjectRoleId
	INNER JOIN Organization o ON o.OrgID = opr.OrgId
	WHERE opr.ProjectId = @ProjectId AND r.ProjectRole = 'Grantee'
	ORDER BY o.Organization
GO

CREATE PROCEDURE ProjectGetId
	@ProjectName nvarchar(100)
AS
	SELECT ProjectId FROM Project WHERE ProjectName = @ProjectName
GO

-- The editor's pick lists, id then text: the active entries and those the project already uses.
CREATE PROCEDURE ProjectGetRelated
	@ProjectId int = 0
AS
	SELECT ProjectManagerId, [Name] FROM ProjectStaff
	WHERE IsActive = 1 OR ProjectManagerId IN (SELECT ProjectManagerId FROM Project_ProjectManager WHERE ProjectId = @ProjectId) ORDER BY [Name]
	SELECT AttorneyId, [Name] FROM ProjectAttorney
	WHERE IsValid = 1 OR AttorneyId IN (SELECT AttorneyId FROM Project_ProjectAttorney WHERE ProjectId = @ProjectId) ORDER BY [Name]
	SELECT CountyId, CountyName FROM ProjectCounty
	WHERE IsActive = 1 OR CountyId IN (SELECT CountyId FROM Project_ProjectCounty WHERE ProjectId = @ProjectId) ORDER BY CountyName
	SELECT CityId, CityName FROM ProjectCity
	WHERE IsActive = 1 OR CityId IN (SELECT CityId FROM Project_ProjectCity WHERE ProjectId = @ProjectId) ORDER BY CityName
	SELECT ProgramTypeId, ProgramType FROM ProjectProgramType
	WHERE IsActive = 1 OR ProgramTypeId IN (SELECT ProgramTypeId FROM Project_ProjectProgramType WHERE ProjectId = @ProjectId) ORDER BY ProgramType
	SELECT RegionId, Region FROM ProjectRegion
	WHERE IsActive = 1 OR RegionId IN (SELECT RegionId FROM Project_ProjectRegion WHERE ProjectId = @ProjectId) ORDER BY Region
	SELECT ProjectTypeId, ProjectType FROM ProjectType
	WHERE IsActive = 1 OR ProjectTypeId IN (SELECT ProjectTypeId FROM Project_ProjectType WHERE ProjectId = @ProjectId) ORDER BY ProjectType
	SELECT AssemblyDistrictId, AssemblyDistrictNumber FROM ProjectAssemblyDistrict
	WHERE IsActive = 1 OR AssemblyDistrictId IN (SELECT AssemblyDistrictId FROM Project_AssemblyDistrict WHERE ProjectID = @ProjectId) ORDER BY AssemblyDistrictNumber
	SELECT CongressionalDistrictId, CongressionalDistrictNumber FROM ProjectCongressionalDistrict
	WHERE IsActive = 1 OR CongressionalDistrictId IN (SELECT CongressionalDistrictId FROM Project_CongressionalDistrict WHERE ProjectID = @ProjectId) ORDER BY CongressionalDistrictNumber
	SELECT StateSenateDistrictId, StateSenateDistrictNumber FROM ProjectStateSenateDistrict
	WHERE IsActive = 1 OR StateSenateDistrictId IN (SELECT SenateDistrictId FROM Project_SenateDistrict WHERE ProjectID = @ProjectId) ORDER BY StateSenateDistrictNumber
	SELECT WatershedId, Watershed FROM ProjectWatershed
	WHERE IsActive = 1 OR WatershedId IN (SELECT WatershedId FROM Project_ProjectWatershed WHERE ProjectId = @ProjectId) ORDER BY Watershed
	SELECT ObjectiveID, Objective FROM vwProjectObjectiveSelectionList
	WHERE IsActive = 1 OR ObjectiveID IN (SELECT ObjectiveID FROM Project_ProjectObjective WHERE ProjectID = @ProjectId) ORDER BY SortOrder
GO

-- The same twelve lists with the inactive entries as well.
CREATE PROCEDURE ProjectGetRelatedInactive
	@ProjectId int = 0
AS
	SELECT ProjectManagerId, [Name] FROM ProjectStaff ORDER BY [Name]
	SELECT AttorneyId, [Name] FROM ProjectAttorney ORDER BY [Name]
	SELECT CountyId, CountyName FROM ProjectCounty ORDER BY CountyName
	SELECT CityId, CityName FROM ProjectCity ORDER BY CityName
	SELECT ProgramTypeId, ProgramType FROM ProjectProgramType ORDER BY ProgramType
	SELECT RegionId, Region FROM ProjectRegion ORDER BY Region
	SELECT ProjectTypeId, ProjectType FROM ProjectType ORDER BY ProjectType
	SELECT AssemblyDistrictId, AssemblyDistrictNumber FROM ProjectAssemblyDistrict ORDER BY AssemblyDistrictNumber
	SELECT CongressionalDistrictId, CongressionalDistrictNumber FROM ProjectCongressionalDistrict ORDER BY CongressionalDistrictNumber
	SELECT StateSenateDistrictId, StateSenateDistrictNumber FROM ProjectStateSenateDistrict ORDER BY StateSenateDistrictNumber
	SELECT WatershedId, Watershed FROM ProjectWatershed ORDER BY Watershed
	SELECT ObjectiveID, Objective FROM vwProjectObjectiveSelectionList ORDER BY SortOrder
GO

CREATE PROCEDURE ProjectList
	@StatusId int
AS
	SELECT ProjectId, FileNumber, ProjectName FROM Project WHERE StatusId = @StatusId ORDER BY FileNumber
GO

CREATE PROCEDURE ProjectListEx
	@StatusId int
AS
	SELECT p.ProjectId, p.FileNumber, p.ProjectName, p.FileNumber + ' - ' + p.ProjectName AS Project, s.Status
	FROM Project p INNER JOIN ProjectStatus s ON s.StatusId = p.StatusId
	WHERE p.StatusId = @StatusId ORDER BY p.FileNumber
GO

-- A new project (active). A manager id of 0 means none; isWebSite comes as the text "1" or "0".
-- Returns the new ProjectId.
CREATE PROCEDURE ProjectInsert
	@FileNumber nvarchar(50),
	@ProjectName nvarchar(100),
	@Summary nvarchar(300),
	@Description nvarchar(max),
	@Latitude decimal(9,6),
	@Longitude decimal(9,6),
	@Acreage decimal(18,2),
	@SquareMiles decimal(18,2),
	@TrailMiles decimal(18,2),
	@TrailLinearFeet decimal(18,2),
	@StreamMiles decimal(18,2),
	@StreamLinearFeet decimal(18,2),
	@APNNumber nvarchar(100),
	@CCTmiles decimal(18,2),
	@CCTLinearFeet decimal(18,2),
	@CurrentPM int,
	@ProjectNotes nvarchar(4000),
	@LocationDescription nvarchar(100),
	@DateCompleted datetime,
	@IsWebsite varchar(5),
	@DynamicDD1 nvarchar(50),
	@DynamicDD2 nvarchar(50)
AS
	INSERT INTO Project (FileNumber, ProjectName, StatusId, StatusDate, Summary, Description, Latitude, Longitude,
		Acreage, SquareMiles, TrailMiles, TrailLinearFeet, StreamMiles, StreamLinearFeet, APNNumber, CCTmiles,
		CCTLinearFeet, CurrentPM, ProjectNotes, LocationDescription, DateCompleted, IsWebsite, DynamicDD1, DynamicDD2,
		LastModified, CreationDate, Locked)
	VALUES (@FileNumber, @ProjectName, 0, GETDATE(), @Summary, @Description, @Latitude, @Longitude,
		@Acreage, @SquareMiles, @TrailMiles, @TrailLinearFeet, @StreamMiles, @StreamLinearFeet, @APNNumber, @CCTmiles,
		@CCTLinearFeet, NULLIF(@CurrentPM, 0), @ProjectNotes, @LocationDescription, @DateCompleted,
		CASE WHEN @IsWebsite = '1' THEN 1 ELSE 0 END, @DynamicDD1, @DynamicDD2,
		GETDATE(), GETDATE(), 0)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

-- Updates the project only when it is unchanged since it was read (LastModified); the row count
-- tells UpdateProject whether it did.
CREATE PROCEDURE ProjectUpdate
	@FileNumber nvarchar(50),
	@ProjectName nvarchar(100),
	@StatusId int,
	@StatusDate datetime,
	@Summary nvarchar(300),
	@Description nvarchar(max),
	@Latitude decimal(9,6),
	@Longitude decimal(9,6),
	@Acreage decimal(18,2),
	@SquareMiles decimal(18,2),
	@TrailMiles decimal(18,2),
	@TrailLinearFeet decimal(18,2),
	@StreamMiles decimal(18,2),
	@StreamLinearFeet decimal(18,2),
	@ProjectNotes nvarchar(4000),
	@APNNumber nvarchar(100),
	@CCTmiles decimal(18,2),
	@CCTLinearFeet decimal(18,2),
	@CurrentPM int,
	@ProjectId int,
	@LastModified datetime,
	@LocationDescription nvarchar(100),
	@DateCompleted datetime,
	@IsWebsite varchar(5),
	@DynamicDD1 nvarchar(50),
	@DynamicDD2 nvarchar(50)
AS
	UPDATE Project SET FileNumber = @FileNumber, ProjectName = @ProjectName, StatusId = @StatusId,
		StatusDate = @StatusDate, Summary = @Summary, Description = @Description, Latitude = @Latitude,
		Longitude = @Longitude, Acreage = @Acreage, SquareMiles = @SquareMiles, TrailMiles = @TrailMiles,
		TrailLinearFeet = @TrailLinearFeet, StreamMiles = @StreamMiles, StreamLinearFeet = @StreamLinearFeet,
		ProjectNotes = @ProjectNotes, APNNumber = @APNNumber, CCTmiles = @CCTmiles, CCTLinearFeet = @CCTLinearFeet,
		CurrentPM = NULLIF(@CurrentPM, 0), LocationDescription = @LocationDescription, DateCompleted = @DateCompleted,
		IsWebsite = CASE WHEN @IsWebsite = '1' THEN 1 ELSE 0 END, DynamicDD1 = @DynamicDD1, DynamicDD2 = @DynamicDD2,
		LastModified = GETDATE()
	WHERE ProjectId = @ProjectId AND LastModified = @LastModified
GO

CREATE PROCEDURE ProjectPrimaryPMUpdate
	@CurrentPM int,
	@ProjectId int
AS
	UPDATE Project SET CurrentPM = NULLIF(@CurrentPM, 0), LastModified = GETDATE() WHERE ProjectId = @ProjectId
GO

-- Removes the project's list entries before UpdateProject writes them again.
CREATE PROCEDURE Project_DeleteRelated
	@ProjectId int
AS
	DELETE FROM Project_ProjectAttorney WHERE ProjectId = @ProjectId
	DELETE FROM Project_ProjectCounty WHERE ProjectId = @ProjectId
	DELETE FROM Project_ProjectCity WHERE ProjectId = @ProjectId
	DELETE FROM Project_ProjectManager WHERE ProjectId = @ProjectId
	DELETE FROM Project_ProjectProgramType WHERE ProjectId = @ProjectId
	DELETE FROM Project_ProjectRegion WHERE ProjectId = @ProjectId
	DELETE FROM Project_ProjectWatershed WHERE ProjectId = @ProjectId
	DELETE FROM Project_ProjectType WHERE ProjectId = @ProjectId
	DELETE FROM Project_AssemblyDistrict WHERE ProjectID = @ProjectId
	DELETE FROM Project_SenateDistrict WHERE ProjectID = @ProjectId
	DELETE FROM Project_CongressionalDistrict WHERE ProjectID = @ProjectId
	DELETE FROM Project_ProjectDynamicMultiSelect1 WHERE ProjectId = @ProjectId
GO

CREATE PROCEDURE Project_ProjectAttorneyInsert @ProjectId int, @AttorneyId int
AS
	INSERT INTO Project_ProjectAttorney (ProjectId, AttorneyId) VALUES (@ProjectId, @AttorneyId)
GO

CREATE PROCEDURE Project_ProjectCountyInsert @ProjectId int, @CountyId int
AS
	INSERT INTO Project_ProjectCounty (ProjectId, CountyId) VALUES (@ProjectId, @CountyId)
GO

CREATE PROCEDURE Project_ProjectCityInsert @ProjectId int, @CityId int
AS
	INSERT INTO Project_ProjectCity (ProjectId, CityId) VALUES (@ProjectId, @CityId)
GO

CREATE PROCEDURE Project_ProjectManagerInsert @ProjectId int, @ProjectManagerId int
AS
	INSERT INTO Project_ProjectManager (ProjectId, ProjectManagerId) VALUES (@ProjectId, @ProjectManagerId)
GO

CREATE PROCEDURE Project_ProjectProgramTypeInsert @ProjectId int, @ProgramTypeId int
AS
	INSERT INTO Project_ProjectProgramType (ProjectId, ProgramTypeId) VALUES (@ProjectId, @ProgramTypeId)
GO

CREATE PROCEDURE Project_ProjectRegionInsert @ProjectId int, @RegionId int
AS
	INSERT INTO Project_ProjectRegion (ProjectId, RegionId) VALUES (@ProjectId, @RegionId)
GO

CREATE PROCEDURE Project_ProjectWatershedInsert @ProjectId int, @WatershedId int, @UserId nvarchar(50)
AS
	INSERT INTO Project_ProjectWatershed (ProjectId, WatershedId, LastModifiedBy) VALUES (@ProjectId, @WatershedId, @UserId)
GO

CREATE PROCEDURE Project_ProjectTypeInsert @ProjectId int, @ProjectTypeId int
AS
	INSERT INTO Project_ProjectType (ProjectId, ProjectTypeId) VALUES (@ProjectId, @ProjectTypeId)
GO

CREATE PROCEDURE Project_AssemblyDistrictInsert @ProjectId int, @AssemblyDistrictId int
AS
	INSERT INTO Project_AssemblyDistrict (ProjectID, AssemblyDistrictId) VALUES (@ProjectId, @AssemblyDistrictId)
GO

CREATE PROCEDURE Project_SenateDistrictInsert @ProjectId int, @SenateDistrictId int
AS
	INSERT INTO Project_SenateDistrict (ProjectID, SenateDistrictId) VALUES (@ProjectId, @SenateDistrictId)
GO

CREATE PROCEDURE Project_CongressionalDistrictInsert @ProjectId int, @CongressionalDistrictId int
AS
	INSERT INTO Project_CongressionalDistrict (ProjectID, CongressionalDistrictId) VALUES (@ProjectId, @CongressionalDistrictId)
GO

-- @Value is a code of the multi-select's entries.
CREATE PROCEDURE Project_ProjectDynamicMultiSelect1Insert @ProjectId int, @Value nvarchar(50)
AS
	INSERT INTO Project_ProjectDynamicMultiSelect1 (ProjectId, Code) VALUES (@ProjectId, @Value)
GO

-- Takes the edit lock: returns 1 when someone else holds it already, else takes it and returns 0.
CREATE PROCEDURE ProjectLock
	@ProjectId int
AS
	UPDATE Project SET Locked = 1 WHERE ProjectId = @ProjectId AND Locked = 0
	SELECT CAST(CASE WHEN @@ROWCOUNT = 0 THEN 1 ELSE 0 END AS bit)
GO

CREATE PROCEDURE ProjectUnlock
	@ProjectId int
AS
	UPDATE Project SET Locked = 0 WHERE ProjectId = @ProjectId
GO

CREATE PROCEDURE ProjectUnlockAll
AS
	UPDATE Project SET Locked = 0 WHERE Locked = 1
GO

-- 1 when no other project has this number.
CREATE PROCEDURE ProjectFileNumberIsUnique
	@FileNumber nvarchar(50),
	@ProjectId int
AS
	IF EXISTS (SELECT 1 FROM Project WHERE FileNumber = @FileNumber AND ProjectId <> @ProjectId)
		SELECT CAST(0 AS bit)
	ELSE
		SELECT CAST(1 AS bit)
GO

-- The serial part (after the dash) that follows the highest one of the numbers shaped "yy-nnn".
CREATE PROCEDURE GetNextProjectNumber
AS
	SELECT ISNULL(MAX(CAST(SUBSTRING(FileNumber, 4, 3) AS int)), 0) + 1
	FROM Project WHERE FileNumber LIKE '__-___'
GO

-- Removes the project with everything that belongs to it alone (its contracts stay: the caller
-- asks ProjectHasContracts first).
CREATE PROCEDURE ProjectDelete
	@ProjectId int
AS
	EXEC Project_DeleteRelated @ProjectId
	DELETE FROM Project_ProjectObjective WHERE ProjectID = @ProjectId
	DELETE FROM RelatedProject WHERE ProjectId = @ProjectId OR RelatedProjectId = @ProjectId
	DELETE FROM Org_ProjectRole WHERE ProjectId = @ProjectId
	DELETE FROM Org_Project_Address WHERE ProjectId = @ProjectId
	DELETE FROM Contact_Project WHERE ProjectId = @ProjectId
	DELETE FROM MatchingFund WHERE ProjectId = @ProjectId
	DELETE FROM [Authorization] WHERE ProjectId = @ProjectId
	DELETE FROM ProjectLink WHERE ProjectId = @ProjectId
	DELETE FROM ProjectImage WHERE ProjectId = @ProjectId
	DELETE FROM RecentProject WHERE ProjectId = @ProjectId
	DELETE FROM Project WHERE ProjectId = @ProjectId
GO

-- ProjectObjectiveData: the strategic plan's objectives.
CREATE PROCEDURE ProjectObjectiveInsert
	@ObjectiveLongName nvarchar(500),
	@ObjectiveShortName nvarchar(100),
	@ObjectiveNumber nvarchar(20),
	@UnitOfMeasurement nvarchar(50),
	@Target int,
	@SortOrder int,
	@IsActive int,
	@UserId nvarchar(50),
	@PlanYear nvarchar(10)
AS
	INSERT INTO ProjectObjective (ObjectiveLongName, ObjectiveShortName, ObjectiveNumber, UnitOfMeasurement, Target, SortOrder, IsActive, LastModifiedBy, PlanYear)
	VALUES (@ObjectiveLongName, @ObjectiveShortName, @ObjectiveNumber, @UnitOfMeasurement, @Target, @SortOrder, @IsActive, @UserId, @PlanYear)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE ProjectObjectiveUpdate
	@ObjectiveID int,
	@ObjectiveLongName nvarchar(500),
	@ObjectiveShortName nvarchar(100),
	@ObjectiveNumber nvarchar(20),
	@UnitOfMeasurement nvarchar(50),
	@Target int,
	@SortOrder int,
	@IsActive int,
	@UserId nvarchar(50),
	@PlanYear nvarchar(10)
AS
	UPDATE ProjectObjective SET ObjectiveLongName = @ObjectiveLongName, ObjectiveShortName = @ObjectiveShortName,
		ObjectiveNumber = @ObjectiveNumber, UnitOfMeasurement = @UnitOfMeasurement, Target = @Target,
		SortOrder = @SortOrder, IsActive = @IsActive, LastModifiedBy = @UserId, PlanYear = @PlanYear
	WHERE ObjectiveID = @ObjectiveID
GO

CREATE PROCEDURE ProjectObjectiveDelete
	@ObjectiveID int
AS
	DELETE FROM Project_ProjectObjective WHERE ObjectiveID = @ObjectiveID
	DELETE FROM ProjectObjective WHERE ObjectiveID = @ObjectiveID
GO

-- The Strategic Objectives tab: a project's objectives with their number of units.
CREATE PROCEDURE Project_ProjectObjectiveInsert
	@ProjectID int,
	@ObjectiveID int,
	@NumberOfUnits decimal(10,2),
	@UserId nvarchar(50)
AS
	INSERT INTO Project_ProjectObjective (ProjectID, ObjectiveID, NumberOfUnits, LastModifiedBy)
	VALUES (@ProjectID, @ObjectiveID, @NumberOfUnits, @UserId)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE Project_ProjectObjectiveUpdate
	@RecordID int,
	@ProjectID int,
	@ObjectiveID int,
	@NumberOfUnits decimal(10,2),
	@UserId nvarchar(50)
AS
	UPDATE Project_ProjectObjective SET ProjectID = @ProjectID, ObjectiveID = @ObjectiveID,
		NumberOfUnits = @NumberOfUnits, LastModifiedBy = @UserId
	WHERE RecordID = @RecordID
GO

CREATE PROCEDURE Project_ProjectObjectiveDelete
	@RecordID int
AS
	DELETE FROM Project_ProjectObjective WHERE RecordID = @RecordID
GO

-- How many other rows of the project hold this objective (0 = no duplicate).
CREATE PROCEDURE Project_ProjectObjectiveDupCheck
	@RecordID int,
	@ProjectID int,
	@ObjectiveID int
AS
	SELECT COUNT(*) FROM Project_ProjectObjective
	WHERE ProjectID = @ProjectID AND ObjectiveID = @ObjectiveID AND RecordID <> @RecordID
GO
