-- Administration: users (UserData), the code tables and admin lookups, dynamic drop-downs and
-- multi-selects (ProjectData). A list's first argument is the IsActive value to list (the code passes 1);
-- a second argument, where the code passes one (null), picks a single entry.

-- Users ---------------------------------------------------------------------------------------------
-- RoleId is the user's own role number (enum UserRole); the roles that grant rights are in User_UserRole.
CREATE PROCEDURE UserCreate
	@UserName nvarchar(50),
	@Password nvarchar(50),
	@RoleId int
AS
	INSERT INTO [User] (UserName, Password, IsActive, RoleId) VALUES (@UserName, @Password, 1, @RoleId)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

-- A new user when @UserId is 0, else the user's changes; returns the user's id.
CREATE PROCEDURE UserSave
	@UserId int,
	@UserName nvarchar(50),
	@Password nvarchar(50),
	@IsActive bit
AS
	IF @UserId = 0
	BEGIN
		INSERT INTO [User] (UserName, Password, IsActive) VALUES (@UserName, @Password, @IsActive)
		SELECT CAST(SCOPE_IDENTITY() AS int)
	END
	ELSE
	BEGIN
		UPDATE [User] SET UserName = @UserName, Password = @Password, IsActive = @IsActive WHERE UserId = @UserId
		SELECT @UserId
	END
GO

CREATE PROCEDURE UserUpdate
	@UserName nvarchar(50),
	@Password nvarchar(50),
	@RoleId int,
	@UserId int
AS
	UPDATE [User] SET UserName = @UserName, Password = @Password, RoleId = @RoleId WHERE UserId = @UserId
	SELECT @UserId
GO

CREATE PROCEDURE UserDelete
	@UserId int
AS
	DELETE FROM User_UserRole WHERE UserId = @UserId
	DELETE FROM [User] WHERE UserId = @UserId
GO

CREATE PROCEDURE UserGetAll
AS
	SELECT UserId, UserName, Password, IsActive, RoleId FROM [User] ORDER BY UserName
GO

CREATE PROCEDURE UserGetByUsername
	@UserName nvarchar(50)
AS
	SELECT UserId, UserName, IsActive, RoleId FROM [User] WHERE UserName = @UserName
GO

-- Code lists --------------------------------------------------------------------------------------
CREATE PROCEDURE ReimbTypeSelect
AS
	SELECT ReimbTypeId, ReimbType, IsActive FROM ReimbType ORDER BY ReimbType
GO

CREATE PROCEDURE ReimbTypeInsert
	@ReimbType nvarchar(50)
AS
	INSERT INTO ReimbType (ReimbType) VALUES (@ReimbType)
GO

CREATE PROCEDURE ReimbTypeUpdate
	@ReimbTypeId int,
	@ReimbType nvarchar(50),
	@IsActive bit
AS
	UPDATE ReimbType SET ReimbType = @ReimbType, IsActive = @IsActive WHERE ReimbTypeId = @ReimbTypeId
GO

CREATE PROCEDURE AuthorizationTypeSelect
	@IsActive int
AS
	SELECT AuthorizationTypeId, AuthorizationType, IsActive FROM AuthorizationType WHERE IsActive = @IsActive ORDER BY AuthorizationType
GO

CREATE PROCEDURE AuthorizationTypeInsert
	@AuthorizationType nvarchar(100)
AS
	INSERT INTO AuthorizationType (AuthorizationType) VALUES (@AuthorizationType)
GO

CREATE PROCEDURE AuthorizationTypeUpdate
	@AuthorizationTypeId int,
	@AuthorizationType nvarchar(100),
	@IsActive bit
AS
	UPDATE AuthorizationType SET AuthorizationType = @AuthorizationType, IsActive = @IsActive WHERE AuthorizationTypeId = @AuthorizationTypeId
GO

CREATE PROCEDURE RelTypeSelect
	@IsActive int,
	@RelTypeId int
AS
	SELECT RelTypeId, RelType, IsActive FROM RelType
	WHERE IsActive = @IsActive AND (@RelTypeId IS NULL OR RelTypeId = @RelTypeId) ORDER BY RelType
GO

CREATE PROCEDURE RelTypeInsert
	@RelType nvarchar(50)
AS
	INSERT INTO RelType (RelType) VALUES (@RelType)
GO

CREATE PROCEDURE RelTypeUpdate
	@RelTypeId int,
	@RelType nvarchar(50),
	@IsActive bit
AS
	UPDATE RelType SET RelType = @RelType, IsActive = @IsActive WHERE RelTypeId = @RelTypeId
GO

CREATE PROCEDURE ContractTypeSelect
	@IsActive int
AS
	SELECT ContractTypeId, TypeCode, IsActive FROM ContractType WHERE IsActive = @IsActive ORDER BY TypeCode
GO

CREATE PROCEDURE ContractTypeInsert
	@TypeCode nvarchar(50)
AS
	INSERT INTO ContractType (TypeCode) VALUES (@TypeCode)
GO

CREATE PROCEDURE ContractTypeUpdate
	@ContractTypeId int,
	@TypeCode nvarchar(50),
	@IsActive bit
AS
	UPDATE ContractType SET TypeCode = @TypeCode, IsActive = @IsActive WHERE ContractTypeId = @ContractTypeId
GO

CREATE PROCEDURE MonitorOutcomeSelect
	@IsActive int
AS
	SELECT OutcomeId, OutcomeCode, IsActive FROM MonitorOutcome WHERE IsActive = @IsActive ORDER BY OutcomeCode
GO

CREATE PROCEDURE MonitorOutcomeInsert
	@OutcomeCode nvarchar(50)
AS
	INSERT INTO MonitorOutcome (OutcomeCode) VALUES (@OutcomeCode)
GO

CREATE PROCEDURE MonitorOutcomeUpdate
	@OutcomeId int,
	@OutcomeCode nvarchar(50),
	@IsActive bit
AS
	UPDATE MonitorOutcome SET OutcomeCode = @OutcomeCode, IsActive = @IsActive WHERE OutcomeId = @OutcomeId
GO

-- The organizations' roles on a project (ProjectRole).
CREATE PROCEDURE OrgRolesSelect
AS
	SELECT ProjectRoleId, ProjectRole, IsActive FROM ProjectRole ORDER BY ProjectRole
GO

CREATE PROCEDURE OrgRolesInsert
	@ProjectRole nvarchar(50)
AS
	INSERT INTO ProjectRole (ProjectRole) VALUES (@ProjectRole)
GO

CREATE PROCEDURE OrgRolesUpdate
	@ProjectRole nvarchar(50),
	@IsActive bit,
	@ProjectRoleId int
AS
	UPDATE ProjectRole SET ProjectRole = @ProjectRole, IsActive = @IsActive WHERE ProjectRoleId = @ProjectRoleId
GO

-- Project lookups -----------------------------------------------------------------------------------
CREATE PROCEDURE ProjectAttorneyList
	@IsValid int,
	@AttorneyId int
AS
	SELECT AttorneyId, [Name], IsValid FROM ProjectAttorney
	WHERE IsValid = @IsValid AND (@AttorneyId IS NULL OR AttorneyId = @AttorneyId) ORDER BY [Name]
GO

CREATE PROCEDURE ProjectAttorneyInsert
	@Name nvarchar(50)
AS
	INSERT INTO ProjectAttorney ([Name]) VALUES (@Name)
GO

CREATE PROCEDURE ProjectAttorneyUpdate
	@Name nvarchar(50),
	@IsValid bit,
	@AttorneyId int
AS
	UPDATE ProjectAttorney SET [Name] = @Name, IsValid = @IsValid WHERE AttorneyId = @AttorneyId
GO

-- Staff: the id first, the name second (AmendmentsLog and CompleteContractLog read them by position).
CREATE PROCEDURE ProjectStaffList
	@IsActive int,
	@ProjectManagerId int
AS
	SELECT ProjectManagerId, [Name], Initials, Email, IsActive FROM ProjectStaff
	WHERE IsActive = @IsActive AND (@ProjectManagerId IS NULL OR ProjectManagerId = @ProjectManagerId) ORDER BY [Name]
GO

CREATE PROCEDURE ProjectStaffInsert
	@Name nvarchar(50)
AS
	INSERT INTO ProjectStaff ([Name]) VALUES (@Name)
GO

CREATE PROCEDURE ProjectStaffUpdate
	@Name nvarchar(50),
	@IsActive bit,
	@ProjectManagerId int
AS
	UPDATE ProjectStaff SET [Name] = @Name, IsActive = @IsActive WHERE ProjectManagerId = @ProjectManagerId
GO

-- A new staff member when @ProjectManagerId is 0, else the member's changes; returns the id.
CREATE PROCEDURE ProjectStaffSave
	@ProjectManagerId int,
	@Name nvarchar(50),
	@Initials nvarchar(10),
	@Email nvarchar(100),
	@IsActive bit
AS
	IF @ProjectManagerId = 0
	BEGIN
		INSERT INTO ProjectStaff ([Name], Initials, Email, IsActive) VALUES (@Name, @Initials, @Email, @IsActive)
		SELECT CAST(SCOPE_IDENTITY() AS int)
	END
	ELSE
	BEGIN
		UPDATE ProjectStaff SET [Name] = @Name, Initials = @Initials, Email = @Email, IsActive = @IsActive
		WHERE ProjectManagerId = @ProjectManagerId
		SELECT @ProjectManagerId
	END
GO

CREATE PROCEDURE ProjectStaffDelete
	@ProjectManagerId int
AS
	DELETE FROM ProjectStaff WHERE ProjectManagerId = @ProjectManagerId
GO

CREATE PROCEDURE ProjectTypeList
	@IsActive int
AS
	SELECT ProjectTypeId, ProjectType, IsActive FROM ProjectType WHERE IsActive = @IsActive ORDER BY ProjectType
GO

CREATE PROCEDURE projectTypeInsert
	@ProjectType nvarchar(50)
AS
	INSERT INTO ProjectType (ProjectType) VALUES (@ProjectType)
GO

CREATE PROCEDURE ProjectTypeUpdate
	@ProjectType nvarchar(50),
	@IsActive bit,
	@ProjectTypeId int
AS
	UPDATE ProjectType SET ProjectType = @ProjectType, IsActive = @IsActive WHERE ProjectTypeId = @ProjectTypeId
GO

CREATE PROCEDURE ProjectTypeDelete
	@ProjectTypeId int
AS
	DELETE FROM ProjectType WHERE ProjectTypeId = @ProjectTypeId
GO

CREATE PROCEDURE ProjectProgramTypeList
	@IsActive int
AS
	SELECT ProgramTypeId, ProgramType, IsActive FROM ProjectProgramType WHERE IsActive = @IsActive ORDER BY ProgramType
GO

CREATE PROCEDURE ProjectProgramTypeInsert
	@ProgramType nvarchar(50)
AS
	INSERT INTO ProjectProgramType (ProgramType) VALUES (@ProgramType)
GO

CREATE PROCEDURE ProjectProgramTypeUpdate
	@ProgramType nvarchar(50),
	@IsActive bit,
	@ProgramTypeId int
AS
	UPDATE ProjectProgramType SET ProgramType = @ProgramType, IsActive = @IsActive WHERE ProgramTypeId = @ProgramTypeId
GO

-- Districts: the number is kept; the update sets only IsActive.
CREATE PROCEDURE ProjectAssemblyDistrictList
	@IsActive int
AS
	SELECT AssemblyDistrictId, AssemblyDistrictNumber, IsActive FROM ProjectAssemblyDistrict WHERE IsActive = @IsActive ORDER BY AssemblyDistrictNumber
GO

CREATE PROCEDURE projectAssemblyDistrictInsert
	@AssemblyDistrictNumber int
AS
	INSERT INTO ProjectAssemblyDistrict (AssemblyDistrictNumber) VALUES (@AssemblyDistrictNumber)
GO

CREATE PROCEDURE projectAssemblyDistrictUpdate
	@IsActive bit,
	@AssemblyDistrictId int
AS
	UPDATE ProjectAssemblyDistrict SET IsActive = @IsActive WHERE AssemblyDistrictId = @AssemblyDistrictId
GO

CREATE PROCEDURE ProjectStateSenateDistrictList
	@IsActive int
AS
	SELECT StateSenateDistrictId, StateSenateDistrictNumber, IsActive FROM ProjectStateSenateDistrict WHERE IsActive = @IsActive ORDER BY StateSenateDistrictNumber
GO

CREATE PROCEDURE projectStateSenateDistrictInsert
	@StateSenateDistrictNumber int
AS
	INSERT INTO ProjectStateSenateDistrict (StateSenateDistrictNumber) VALUES (@StateSenateDistrictNumber)
GO

CREATE PROCEDURE projectStateSenateDistrictUpdate
	@IsActive bit,
	@StateSenateDistrictId int
AS
	UPDATE ProjectStateSenateDistrict SET IsActive = @IsActive WHERE StateSenateDistrictId = @StateSenateDistrictId
GO

CREATE PROCEDURE ProjectCongressionalDistrictList
	@IsActive int
AS
	SELECT CongressionalDistrictId, CongressionalDistrictNumber, IsActive FROM ProjectCongressionalDistrict WHERE IsActive = @IsActive ORDER BY CongressionalDistrictNumber
GO

CREATE PROCEDURE projectCongressionalDistrictInsert
	@CongressionalDistrictNumber int
AS
	INSERT INTO ProjectCongressionalDistrict (CongressionalDistrictNumber) VALUES (@CongressionalDistrictNumber)
GO

CREATE PROCEDURE projectCongressionalDistrictUpdate
	@IsActive bit,
	@CongressionalDistrictId int
AS
	UPDATE ProjectCongressionalDistrict SET IsActive = @IsActive WHERE CongressionalDistrictId = @CongressionalDistrictId
GO

-- Counties, cities and regions (CodeTableAdmin): the id, the name, then IsActive, which the grid hides.
CREATE PROCEDURE ProjectCountyList
	@IsActive int
AS
	SELECT CountyId, CountyName, IsActive FROM ProjectCounty WHERE IsActive = @IsActive ORDER BY CountyName
GO

CREATE PROCEDURE ProjectCountyInsert
	@CountyName nvarchar(50)
AS
	INSERT INTO ProjectCounty (CountyName) VALUES (@CountyName)
GO

CREATE PROCEDURE ProjectCountyUpdate
	@CountyName nvarchar(50),
	@IsActive bit,
	@CountyId int
AS
	UPDATE ProjectCounty SET CountyName = @CountyName, IsActive = @IsActive WHERE CountyId = @CountyId
GO

-- How many other counties have the name (0 = no duplicate).
CREATE PROCEDURE ProjectCountyDupCheck
	@CountyId int,
	@CountyName nvarchar(50)
AS
	SELECT COUNT(*) FROM ProjectCounty WHERE CountyName = @CountyName AND CountyId <> @CountyId
GO

CREATE PROCEDURE ProjectCountyDelete
	@CountyId int
AS
	DELETE FROM ProjectCounty WHERE CountyId = @CountyId
GO

CREATE PROCEDURE ProjectCityInsert
	@CityName nvarchar(50)
AS
	INSERT INTO ProjectCity (CityName) VALUES (@CityName)
GO

CREATE PROCEDURE ProjectCityUpdate
	@CityName nvarchar(50),
	@IsActive bit,
	@CityId int
AS
	UPDATE ProjectCity SET CityName = @CityName, IsActive = @IsActive WHERE CityId = @CityId
GO

CREATE PROCEDURE ProjectCityInsertEx
	@CityName nvarchar(50),
	@CountyId int
AS
	INSERT INTO ProjectCity (CityName, CountyId) VALUES (@CityName, @CountyId)
GO

CREATE PROCEDURE ProjectCityUpdateEx
	@CityName nvarchar(50),
	@IsActive bit,
	@CityId int,
	@CountyId int
AS
	UPDATE ProjectCity SET CityName = @CityName, IsActive = @IsActive, CountyId = @CountyId WHERE CityId = @CityId
GO

CREATE PROCEDURE ProjectCityDelete
	@CityId int
AS
	DELETE FROM ProjectCity WHERE CityId = @CityId
GO

CREATE PROCEDURE ProjectCityDupCheck
	@CityId int,
	@CityName nvarchar(50)
AS
	SELECT COUNT(*) FROM ProjectCity WHERE CityName = @CityName AND CityId <> @CityId
GO

CREATE PROCEDURE ProjectRegionList
	@IsActive int
AS
	SELECT RegionId, Region, IsActive FROM ProjectRegion WHERE IsActive = @IsActive ORDER BY Region
GO

CREATE PROCEDURE ProjectRegionInsert
	@Region nvarchar(50)
AS
	INSERT INTO ProjectRegion (Region) VALUES (@Region)
GO

CREATE PROCEDURE ProjectRegionUpdate
	@Region nvarchar(50),
	@IsActive bit,
	@RegionId int
AS
	UPDATE ProjectRegion SET Region = @Region, IsActive = @IsActive WHERE RegionId = @RegionId
GO

-- A region with its regional manager: a new region when @RegionId is 0, else the region's changes.
CREATE PROCEDURE ProjectRegionSave
	@RegionId int,
	@Region nvarchar(50),
	@IsActive bit,
	@RegionalManagerId int
AS
	IF @RegionId = 0
		INSERT INTO ProjectRegion (Region, IsActive, RegionalManagerId) VALUES (@Region, @IsActive, @RegionalManagerId)
	ELSE
		UPDATE ProjectRegion SET Region = @Region, IsActive = @IsActive, RegionalManagerId = @RegionalManagerId WHERE RegionId = @RegionId
GO

CREATE PROCEDURE ProjectRegionDupCheck
	@RegionId int,
	@Region nvarchar(50)
AS
	SELECT COUNT(*) FROM ProjectRegion WHERE Region = @Region AND RegionId <> @RegionId
GO

CREATE PROCEDURE ProjectRegionDelete
	@RegionId int
AS
	DELETE FROM ProjectRegion WHERE RegionId = @RegionId
GO

CREATE PROCEDURE ProjectWatershedList
	@IsActive int
AS
	SELECT WatershedId, Watershed, IsActive FROM ProjectWatershed WHERE IsActive = @IsActive ORDER BY Watershed
GO

CREATE PROCEDURE ProjectWatershedInsert
	@Watershed nvarchar(100),
	@UserId nvarchar(50)
AS
	INSERT INTO ProjectWatershed (Watershed, LastModifiedBy) VALUES (@Watershed, @UserId)
GO

CREATE PROCEDURE ProjectWatershedUpdate
	@Watershed nvarchar(100),
	@IsActive bit,
	@WatershedId int,
	@UserId nvarchar(50)
AS
	UPDATE ProjectWatershed SET Watershed = @Watershed, IsActive = @IsActive, LastModifiedBy = @UserId, LastModified = GETDATE()
	WHERE WatershedId = @WatershedId
GO

CREATE PROCEDURE ProjectWatershedDelete
	@WatershedId int
AS
	DELETE FROM ProjectWatershed WHERE WatershedId = @WatershedId
GO

-- A project's contracts with their contracts manager; the update gives the contracts in a
-- comma-separated id list (e.g. '3,7') to one manager.
CREATE PROCEDURE ProjectContractsManagerSelect
	@ProjectId int
AS
	SELECT c.ContractId, c.ContractNumber, c.ProjectManagerId, s.[Name]
	FROM ContractDetails c LEFT JOIN ProjectStaff s ON s.ProjectManagerId = c.ProjectManagerId
	WHERE c.ProjectId = @ProjectId ORDER BY c.ContractNumber
GO

CREATE PROCEDURE ProjectContractsManagerUpdate
	@ProjectManagerId int,
	@ContractList nvarchar(4000)
AS
	UPDATE ContractDetails SET ProjectManagerId = @ProjectManagerId
	WHERE ',' + REPLACE(@ContractList, ' ', '') + ',' LIKE '%,' + CAST(ContractId AS nvarchar(10)) + ',%'
GO

-- Agencies and alert e-mails: the save is an insert when the id (the last argument) is 0; it returns the id.
CREATE PROCEDURE AgencyGetALL
AS
	SELECT AgencyId, AgencyName, Address, City, State, Zip, Phone, Fax, WebAddress, IsActive FROM Agency ORDER BY AgencyName
GO

CREATE PROCEDURE AgencyDelete
	@AgencyId int
AS
	DELETE FROM Agency WHERE AgencyId = @AgencyId
GO

CREATE PROCEDURE AgencyUpdate
	@AgencyName nvarchar(100),
	@Address nvarchar(100),
	@City nvarchar(50),
	@State nvarchar(20),
	@Zip nvarchar(10),
	@Phone nvarchar(20),
	@Fax nvarchar(20),
	@WebAddress nvarchar(200),
	@IsActive bit,
	@AgencyId int
AS
	IF @AgencyId = 0
	BEGIN
		INSERT INTO Agency (AgencyName, Address, City, State, Zip, Phone, Fax, WebAddress, IsActive)
		VALUES (@AgencyName, @Address, @City, @State, @Zip, @Phone, @Fax, @WebAddress, @IsActive)
		SELECT CAST(SCOPE_IDENTITY() AS int)
	END
	ELSE
	BEGIN
		UPDATE Agency SET AgencyName = @AgencyName, Address = @Address, City = @City, State = @State, Zip = @Zip,
			Phone = @Phone, Fax = @Fax, WebAddress = @WebAddress, IsActive = @IsActive
		WHERE AgencyId = @AgencyId
		SELECT @AgencyId
	END
GO

CREATE PROCEDURE AlertEmailGetALL
AS
	SELECT AlertEmailId, AlertType, ProfileName, Recipients, EmailSubject, EmailText, IsActive FROM AlertEmail ORDER BY AlertType
GO

CREATE PROCEDURE AlertEmailDelete
	@AlertEmailId int
AS
	DELETE FROM AlertEmail WHERE AlertEmailId = @AlertEmailId
GO

CREATE PROCEDURE AlertEmailUpdate
	@AlertType nvarchar(50),
	@ProfileName nvarchar(128),
	@Recipients nvarchar(1000),
	@EmailSubject nvarchar(255),
	@EmailText nvarchar(max),
	@IsActive bit,
	@AlertEmailId int
AS
	IF @AlertEmailId = 0
	BEGIN
		INSERT INTO AlertEmail (AlertType, ProfileName, Recipients, EmailSubject, EmailText, IsActive)
		VALUES (@AlertType, @ProfileName, @Recipients, @EmailSubject, @EmailText, @IsActive)
		SELECT CAST(SCOPE_IDENTITY() AS int)
	END
	ELSE
	BEGIN
		UPDATE AlertEmail SET AlertType = @AlertType, ProfileName = @ProfileName, Recipients = @Recipients,
			EmailSubject = @EmailSubject, EmailText = @EmailText, IsActive = @IsActive
		WHERE AlertEmailId = @AlertEmailId
		SELECT @AlertEmailId
	END
GO

-- Dynamic drop-downs and multi-selects ---------------------------------------------------------------
-- An entry (detail) belongs to its control through Id = the master's id and is known by its Code. A
-- drop-down's choice is kept in the Project column the master names; a multi-select's choices are the
-- rows of the table the master names.
CREATE PROCEDURE MasterDropdownUpdate
	@DropdownId int,
	@LabelName nvarchar(100)
AS
	UPDATE DynamicDropdownMaster SET LabelName = @LabelName WHERE DropdownId = @DropdownId
GO

CREATE PROCEDURE MasterMultiSelectUpdate
	@MultiSelectId int,
	@LabelName nvarchar(100)
AS
	UPDATE DynamicMultiSelectMaster SET LabelName = @LabelName WHERE MultiSelectId = @MultiSelectId
GO

CREATE PROCEDURE DetailDDLInsert
	@DropdownId int,
	@Code nvarchar(50),
	@DisplayName nvarchar(100)
AS
	INSERT INTO DynamicDropdownDetail (Id, Code, DisplayName) VALUES (@DropdownId, @Code, @DisplayName)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE DetailDMSInsert
	@MultiSelectId int,
	@Code nvarchar(50),
	@DisplayName nvarchar(100)
AS
	INSERT INTO DynamicMultiSelectDetail (Id, Code, DisplayName) VALUES (@MultiSelectId, @Code, @DisplayName)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE DetailDDLUpdate
	@DropdownId int,
	@Code nvarchar(50),
	@DisplayName nvarchar(100)
AS
	UPDATE DynamicDropdownDetail SET DisplayName = @DisplayName WHERE Id = @DropdownId AND Code = @Code
GO

CREATE PROCEDURE DetailDMSUpdate
	@MultiSelectId int,
	@Code nvarchar(50),
	@DisplayName nvarchar(100)
AS
	UPDATE DynamicMultiSelectDetail SET DisplayName = @DisplayName WHERE Id = @MultiSelectId AND Code = @Code
GO

-- Deleting a control clears its choices from every project, then drops its entries and the control.
CREATE PROCEDURE MasterDDLDelete
	@DropdownId int,
	@ControlName nvarchar(128)
AS
	DECLARE @sql nvarchar(400)
	SET @sql = N'UPDATE Project SET ' + QUOTENAME(@ControlName) + N' = NULL'
	EXEC sp_executesql @sql
	DELETE FROM DynamicDropdownDetail WHERE Id = @DropdownId
	DELETE FROM DynamicDropdownMaster WHERE DropdownId = @DropdownId
GO

CREATE PROCEDURE MasterDMSDelete
	@MultiSelectId int,
	@ControlName nvarchar(128)
AS
	DECLARE @sql nvarchar(400)
	SET @sql = N'DELETE FROM ' + QUOTENAME(@ControlName)
	EXEC sp_executesql @sql
	DELETE FROM DynamicMultiSelectDetail WHERE Id = @MultiSelectId
	DELETE FROM DynamicMultiSelectMaster WHERE MultiSelectId = @MultiSelectId
GO

-- Deleting an entry clears that code from the projects that chose it.
CREATE PROCEDURE DetailDDLDelete
	@DropdownId int,
	@Code nvarchar(50),
	@ControlName nvarchar(128)
AS
	DECLARE @sql nvarchar(400)
	SET @sql = N'UPDATE Project SET ' + QUOTENAME(@ControlName) + N' = NULL WHERE ' + QUOTENAME(@ControlName) + N' = @Code'
	EXEC sp_executesql @sql, N'@Code nvarchar(50)', @Code
	DELETE FROM DynamicDropdownDetail WHERE Id = @DropdownId AND Code = @Code
GO

CREATE PROCEDURE DetailDMSDelete
	@MultiSelectId int,
	@Code nvarchar(50),
	@ControlName nvarchar(128)
AS
	DECLARE @sql nvarchar(400)
	SET @sql = N'DELETE FROM ' + QUOTENAME(@ControlName) + N' WHERE Code = @Code'
	EXEC sp_executesql @sql, N'@Code nvarchar(50)', @Code
	DELETE FROM DynamicMultiSelectDetail WHERE Id = @MultiSelectId AND Code = @Code
GO
