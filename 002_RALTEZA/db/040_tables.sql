-- Every other table the program uses. No foreign keys: the client deletes parents without cleaning children.

-- Project lookups: counties, cities, regions, program types, types, watersheds, attorneys.
CREATE TABLE ProjectCounty (
	CountyId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	CountyName nvarchar(50) NOT NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE ProjectCity (
	CityId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	CountyId int NULL,
	CityName nvarchar(50) NOT NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE ProjectRegion (
	RegionId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Region nvarchar(50) NOT NULL,
	IsActive bit NOT NULL DEFAULT 1,
	RegionalManagerId int NULL
)
GO

CREATE TABLE ProjectProgramType (
	ProgramTypeId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ProgramType nvarchar(50) NOT NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE ProjectType (
	ProjectTypeId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ProjectType nvarchar(50) NOT NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE ProjectWatershed (
	WatershedId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Watershed nvarchar(100) NOT NULL,
	IsActive bit NOT NULL DEFAULT 1,
	LastModifiedBy nvarchar(50) NULL,
	LastModified datetime NOT NULL DEFAULT GETDATE()
)
GO

CREATE TABLE ProjectAttorney (
	AttorneyId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] nvarchar(50) NOT NULL,
	IsValid bit NOT NULL DEFAULT 1
)
GO

-- Legislative districts: the numbers are int (ProjectData.GetDistrictText reads GetInt32).
CREATE TABLE ProjectAssemblyDistrict (
	AssemblyDistrictId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	AssemblyDistrictNumber int NOT NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE ProjectStateSenateDistrict (
	StateSenateDistrictId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	StateSenateDistrictNumber int NOT NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE ProjectCongressionalDistrict (
	CongressionalDistrictId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	CongressionalDistrictNumber int NOT NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

-- Staff (project and contracts managers) and their roles.
CREATE TABLE ProjectStaff (
	ProjectManagerId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[Name] nvarchar(50) NOT NULL,
	Initials nvarchar(10) NULL,
	Email nvarchar(100) NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE StaffRole (
	StaffRoleId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	StaffRoleName nvarchar(50) NOT NULL
)
GO

CREATE TABLE ProjectStaff_StaffRole (
	ProjectManagerId int NOT NULL,
	StaffRoleId int NOT NULL,
	PRIMARY KEY (ProjectManagerId, StaffRoleId)
)
GO

-- A project's links to the lookups (ProjectData.UpdateProject's inserts, ProjectGet's sets 1-15).
CREATE TABLE Project_ProjectAttorney (
	ProjectId int NOT NULL,
	AttorneyId int NOT NULL,
	PRIMARY KEY (ProjectId, AttorneyId)
)
GO

CREATE TABLE Project_ProjectCounty (
	ProjectId int NOT NULL,
	CountyId int NOT NULL,
	PRIMARY KEY (ProjectId, CountyId)
)
GO

CREATE TABLE Project_ProjectCity (
	ProjectId int NOT NULL,
	CityId int NOT NULL,
	PRIMARY KEY (ProjectId, CityId)
)
GO

CREATE TABLE Project_ProjectManager (
	ProjectId int NOT NULL,
	ProjectManagerId int NOT NULL,
	PRIMARY KEY (ProjectId, ProjectManagerId)
)
GO

CREATE TABLE Project_ProjectProgramType (
	ProjectId int NOT NULL,
	ProgramTypeId int NOT NULL,
	PRIMARY KEY (ProjectId, ProgramTypeId)
)
GO

CREATE TABLE Project_ProjectRegion (
	ProjectId int NOT NULL,
	RegionId int NOT NULL,
	PRIMARY KEY (ProjectId, RegionId)
)
GO

CREATE TABLE Project_ProjectType (
	ProjectId int NOT NULL,
	ProjectTypeId int NOT NULL,
	PRIMARY KEY (ProjectId, ProjectTypeId)
)
GO

CREATE TABLE Project_ProjectWatershed (
	ProjectId int NOT NULL,
	WatershedId int NOT NULL,
	LastModifiedBy nvarchar(50) NULL,
	PRIMARY KEY (ProjectId, WatershedId)
)
GO

CREATE TABLE Project_AssemblyDistrict (
	ProjectID int NOT NULL,
	AssemblyDistrictId int NOT NULL,
	PRIMARY KEY (ProjectID, AssemblyDistrictId)
)
GO

CREATE TABLE Project_SenateDistrict (
	ProjectID int NOT NULL,
	SenateDistrictId int NOT NULL,
	PRIMARY KEY (ProjectID, SenateDistrictId)
)
GO

CREATE TABLE Project_CongressionalDistrict (
	ProjectID int NOT NULL,
	CongressionalDistrictId int NOT NULL,
	PRIMARY KEY (ProjectID, CongressionalDistrictId)
)
GO

-- Dynamic drop-downs (Project.DynamicDD1/2) and multi-selects; the detail's Id is the master's key.
CREATE TABLE DynamicDropdownMaster (
	DropdownId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ProjectTableColumnName nvarchar(128) NOT NULL,
	Location nvarchar(100) NULL,
	LabelName nvarchar(100) NOT NULL
)
GO

CREATE TABLE DynamicDropdownDetail (
	DetailId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Id int NOT NULL,
	Code nvarchar(50) NOT NULL,
	DisplayName nvarchar(100) NOT NULL
)
GO

CREATE TABLE DynamicMultiSelectMaster (
	MultiSelectId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	TableName nvarchar(128) NOT NULL,
	Location nvarchar(100) NULL,
	LabelName nvarchar(100) NOT NULL
)
GO

CREATE TABLE DynamicMultiSelectDetail (
	DetailId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Id int NOT NULL,
	Code nvarchar(50) NOT NULL,
	DisplayName nvarchar(100) NOT NULL
)
GO

-- The table is named by DynamicMultiSelectMaster.TableName; Code is a DynamicMultiSelectDetail.Code.
CREATE TABLE Project_ProjectDynamicMultiSelect1 (
	ProjectId int NOT NULL,
	Code nvarchar(50) NOT NULL,
	PRIMARY KEY (ProjectId, Code)
)
GO

-- Strategic-plan objectives and a project's units against them (ProjectObjectiveData).
CREATE TABLE ProjectObjective (
	ObjectiveID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ObjectiveLongName nvarchar(500) NOT NULL DEFAULT '',
	ObjectiveShortName nvarchar(100) NOT NULL DEFAULT '',
	ObjectiveNumber nvarchar(20) NOT NULL DEFAULT '',
	UnitOfMeasurement nvarchar(50) NOT NULL DEFAULT '',
	Target int NOT NULL DEFAULT 0,
	SortOrder int NOT NULL DEFAULT 0,
	PlanYear nvarchar(10) NULL,
	IsActive bit NOT NULL DEFAULT 1,
	LastModifiedBy nvarchar(50) NULL,
	LastModified datetime NOT NULL DEFAULT GETDATE()
)
GO

CREATE TABLE Project_ProjectObjective (
	RecordID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ProjectID int NOT NULL,
	ObjectiveID int NOT NULL,
	NumberOfUnits decimal(10,2) NOT NULL DEFAULT 0,
	LastModifiedBy nvarchar(50) NULL,
	LastModified datetime NOT NULL DEFAULT GETDATE()
)
GO

-- Admin lists: agencies and alert e-mails (ProjectData.AgencySave / AlertEmailSave).
CREATE TABLE Agency (
	AgencyId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	AgencyName nvarchar(100) NOT NULL,
	Address nvarchar(100) NULL,
	City nvarchar(50) NULL,
	State nvarchar(20) NULL,
	Zip nvarchar(10) NULL,
	Phone nvarchar(20) NULL,
	Fax nvarchar(20) NULL,
	WebAddress nvarchar(200) NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE AlertEmail (
	AlertEmailId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	AlertType nvarchar(50) NOT NULL,
	ProfileName nvarchar(128) NULL,
	Recipients nvarchar(1000) NULL,
	EmailSubject nvarchar(255) NULL,
	EmailText nvarchar(max) NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

-- Organizations, their addresses, contacts and roles on projects.
CREATE TABLE OrgType (
	OrgTypeId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	OrgType nvarchar(50) NOT NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE Organization (
	OrgID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Organization nvarchar(100) NOT NULL,
	OrgTypeId int NULL,
	TaxID nvarchar(20) NULL,
	SBE bit NULL,
	DVBE bit NULL,
	CertificationNumber nvarchar(50) NULL
)
GO

CREATE TABLE OrgAddress (
	OrgAddressID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	OrgID int NOT NULL,
	DepartmentOffice nvarchar(100) NULL,
	Address nvarchar(100) NULL,
	City nvarchar(50) NULL,
	State nvarchar(20) NULL,
	Zip nvarchar(10) NULL,
	GeneralPhone nvarchar(20) NULL,
	GeneralFax nvarchar(20) NULL,
	OrgNotes nvarchar(max) NULL
)
GO

CREATE TABLE ContactType (
	ContactTypeId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ContactType nvarchar(50) NOT NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE Contact (
	ContactID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	OrgID int NULL,
	OrgAddressID int NULL,
	ContactFName nvarchar(50) NULL,
	ContactLName nvarchar(50) NULL,
	ContactJobTitle nvarchar(100) NULL,
	ContactPhone nvarchar(20) NULL,
	ContactExtension nvarchar(10) NULL,
	ContactCellPhone nvarchar(20) NULL,
	ContactFax nvarchar(20) NULL,
	ContactEmail nvarchar(100) NULL
)
GO

CREATE TABLE Contact_Project (
	ContactId int NOT NULL,
	ProjectId int NOT NULL,
	ContactTypeId int NULL,
	PRIMARY KEY (ContactId, ProjectId)
)
GO

CREATE TABLE ProjectRole (
	ProjectRoleId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ProjectRole nvarchar(50) NOT NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

-- ProjectRoleId is NULL on purpose for an organization linked with no role (ProjectData.OrgProjectRoleSave), hence the surrogate key.
CREATE TABLE Org_ProjectRole (
	RecordId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	OrgId int NOT NULL,
	ProjectId int NOT NULL,
	ProjectRoleId int NULL
)
GO

CREATE TABLE Org_Project_Address (
	ProjectId int NOT NULL,
	OrgId int NOT NULL,
	OrgAddressId int NOT NULL,
	PRIMARY KEY (ProjectId, OrgId, OrgAddressId)
)
GO

-- Funding: fiscal years, fund sources, authorizations, reserves, matching funds and their lookups.
CREATE TABLE FiscalYear (
	FiscalYearId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	Years nvarchar(20) NOT NULL
)
GO

CREATE TABLE FundingSource (
	FundID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	FiscalYearID int NOT NULL,
	FundNumber nvarchar(20) NULL,
	RefCode nvarchar(20) NULL,
	ScheduleNum nvarchar(20) NULL,
	SubScheduleNum nvarchar(20) NULL,
	Source nvarchar(100) NULL,
	SourceNickname nvarchar(50) NULL,
	ProgramName nvarchar(100) NULL,
	SubAccount nvarchar(50) NULL,
	LiquidDate datetime NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE AuthorizationType (
	AuthorizationTypeId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	AuthorizationType nvarchar(100) NOT NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE [Authorization] (
	AuthorizationId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ProjectId int NOT NULL,
	AuthorizationTypeId int NOT NULL,
	AuthYear smallint NULL,
	AuthMonth nvarchar(10) NULL,
	Amount money NOT NULL DEFAULT 0,
	Notes nvarchar(max) NULL,
	AuthorizationDate datetime NOT NULL DEFAULT GETDATE()
)
GO

CREATE TABLE ReimbType (
	ReimbTypeId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ReimbType nvarchar(50) NOT NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE ReservEncumb (
	ReservEncumbID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	FundId int NOT NULL,
	AuthorizationId int NOT NULL,
	ReserveDate datetime NOT NULL,
	Amount money NOT NULL DEFAULT 0,
	GrantAmount money NOT NULL DEFAULT 0,
	ReimbTypeId int NULL,
	GrantSource nvarchar(100) NULL,
	CreatedBy nvarchar(50) NULL,
	CreationDate datetime NOT NULL DEFAULT GETDATE()
)
GO

-- OrgId is the organization that gives the matching fund (the SQL text filters MatchingFund on OrgId).
CREATE TABLE MatchingFund (
	MatchingFundId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ProjectId int NOT NULL,
	OrgId int NOT NULL,
	Amount money NOT NULL DEFAULT 0
)
GO

-- Resources: a project's images and file links (ResourceData).
CREATE TABLE ProjectImage (
	ImageId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ProjectId int NOT NULL,
	[Name] nvarchar(255) NULL,
	Image varbinary(max) NULL,
	Caption nvarchar(500) NULL,
	ImageCredit nvarchar(255) NULL
)
GO

CREATE TABLE ProjectLink (
	LinkId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ProjectId int NOT NULL,
	FilePath nvarchar(500) NOT NULL,
	Description nvarchar(500) NULL
)
GO

-- Related projects and the kinds of relation (RelatedProjectData).
CREATE TABLE RelType (
	RelTypeId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	RelType nvarchar(50) NOT NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE RelatedProject (
	RecordId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ProjectId int NOT NULL,
	RelatedProjectId int NOT NULL,
	Notes nvarchar(500) NULL,
	RelTypeId int NULL
)
GO

-- Contracts: lookups, the contract header, its funds, invoice details, amendments, repayments and monitoring visits.
CREATE TABLE ContractType (
	ContractTypeId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	TypeCode nvarchar(50) NOT NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE ContractStatus (
	ContractStatusId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	StatusCode nvarchar(50) NOT NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

CREATE TABLE MonitorOutcome (
	OutcomeId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	OutcomeCode nvarchar(50) NOT NULL,
	IsActive bit NOT NULL DEFAULT 1
)
GO

-- OrgId is the grantee/contractor; ProjectManagerId the project contracts manager (CompleteContractLog column 11).
-- The total, the balance and the alerts are computed from the funds, invoices, repayments and visits (ContractLogByProject).
CREATE TABLE ContractDetails (
	ContractId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ProjectId int NOT NULL,
	ContractNumber nvarchar(50) NOT NULL,
	OrgId int NULL,
	ContractTypeId int NULL,
	ContractStatusId int NULL,
	ProjectManagerId int NULL,
	ExecutionDate datetime NULL,
	CompletionDate datetime NULL,
	TerminationDate datetime NULL,
	LastClaimScheduleDate datetime NULL,
	AreContractsConditionMet bit NOT NULL DEFAULT 0,
	IsMonitoringRequired bit NOT NULL DEFAULT 0,
	isFlagged bit NOT NULL DEFAULT 0,
	FlagNote nvarchar(100) NULL,
	Locked bit NOT NULL DEFAULT 0
)
GO

-- ContractData.ContractFundInsert/Update: the last (bool) argument is IsSubstitute. The balance is the
-- contracted amount less the fund's invoices (ContractFundsByContract), not stored.
CREATE TABLE ContractFund (
	ContractFundId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ContractId int NOT NULL,
	FundId int NOT NULL,
	ContractedAmount money NOT NULL DEFAULT 0,
	LiquidationDate datetime NULL,
	DisencumberAmount money NOT NULL DEFAULT 0,
	IsSubstitute bit NOT NULL DEFAULT 0
)
GO

-- The columns in the order of ContractData.InvoiceDetailInsert's 23 values (FundSubstitute.DisencumberAmountFromInvoice).
CREATE TABLE InvoiceDetail (
	InvoiceDetailId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ContractId int NOT NULL,
	InvoiceDate datetime NULL,
	Amount money NOT NULL DEFAULT 0,
	InvoiceNumber nvarchar(50) NULL,
	ApprovedDate datetime NULL,
	ReceivedDate datetime NULL,
	IsAdvance int NOT NULL DEFAULT 0,
	IsFinal int NOT NULL DEFAULT 0,
	RetentionPercent decimal(18,2) NOT NULL DEFAULT 0,
	IsRetentionReleased int NOT NULL DEFAULT 0,
	Balance money NOT NULL DEFAULT 0,
	SentToAccountingDate datetime NULL,
	AccountingApprovedDate datetime NULL,
	PaidDate datetime NULL,
	WarrantNumber nvarchar(50) NULL,
	PeriodFrom datetime NULL,
	PeriodTo datetime NULL,
	Comments nvarchar(500) NULL,
	ReturnedDate datetime NULL,
	InvoiceStatus nvarchar(10) NULL,
	FundId int NULL,
	Reason nvarchar(500) NULL,
	DisencumberAmount money NOT NULL DEFAULT 0
)
GO

-- The amendments log (ContractData.GetAmendmentLog / AmendmentLogUpdate, AmendmentsLog.cs).
CREATE TABLE Amendment (
	AmendmentId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ContractId int NOT NULL,
	AmendmentNumber nvarchar(20) NULL,
	ProjectManagerId int NULL,
	LegalDate datetime NULL,
	ProofreaderDate datetime NULL,
	GranteeDate datetime NULL,
	ReturnedDate datetime NULL,
	ExecutedDate datetime NULL,
	DGSDateTo datetime NULL,
	DGSDateFrom datetime NULL,
	ControllerDate datetime NULL,
	FinalDate datetime NULL,
	RegisteredDate datetime NULL,
	RemoveRow bit NOT NULL DEFAULT 0,
	Flag bit NOT NULL DEFAULT 0,
	Notes nvarchar(500) NULL
)
GO

-- Repayments of a repayable grant and monitoring visits (the Repayment/Monitoring windows opened from the Contracts tab).
-- A repayment without a RepaymentDate is still due; a visit without an outcome is still planned (the tab's alerts).
CREATE TABLE Repayment (
	RepaymentId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ContractId int NOT NULL,
	DueDate datetime NULL,
	RepaymentDate datetime NULL,
	Amount money NOT NULL DEFAULT 0,
	Notes nvarchar(500) NULL
)
GO

CREATE TABLE MonitoringVisit (
	MonitoringVisitId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	ContractId int NOT NULL,
	VisitDate datetime NULL,
	OutcomeId int NULL,
	Notes nvarchar(500) NULL
)
GO

-- Seed rows for values the code hard-codes.
-- ProjectForm.SetDisplay reads the drop-downs whose ProjectTableColumnName is 'DynamicDD1' / 'DynamicDD2'.
INSERT INTO DynamicDropdownMaster (ProjectTableColumnName, Location, LabelName) VALUES ('DynamicDD1', 'General', 'Dynamic Dropdown 1')
INSERT INTO DynamicDropdownMaster (ProjectTableColumnName, Location, LabelName) VALUES ('DynamicDD2', 'General', 'Dynamic Dropdown 2')
-- ProjectForm.SetDisplay reads the multi-select whose TableName is 'Project_ProjectDynamicMultiSelect1'.
INSERT INTO DynamicMultiSelectMaster (TableName, Location, LabelName) VALUES ('Project_ProjectDynamicMultiSelect1', 'General', 'Dynamic Multi-Select 1')
-- Contracts.SetButtons enables the repayments button for TypeCode 'Repayable Grant'.
INSERT INTO ContractType (TypeCode) VALUES ('Repayable Grant')
-- CompleteContractLog.SaveCompletedContract treats StatusCode 'Closed' specially.
INSERT INTO ContractStatus (StatusCode) VALUES ('Closed')
GO
