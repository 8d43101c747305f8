-- Contacts and organizations: the project's Contacts tab (MasterContacts), the Master Organization
-- List (Organizations) and their dialogs. An organization is on a project while it has a row in
-- Org_ProjectRole for it (a row with a null role keeps it there with no role).

-- OrganizationData.GetOrganizations: the master list, by position (0 button, 1 name, 2 type, 3 key,
-- 4 tax id, 5 SBE, 6 DVBE).
CREATE PROCEDURE OrganizationList
AS
	SELECT 'Remove Organization' AS Button, o.Organization, t.OrgType AS OrganizationType, o.OrgID AS OrgId,
		o.TaxID, ISNULL(o.SBE, 0) AS SBE, ISNULL(o.DVBE, 0) AS DVBE
	FROM Organization o LEFT JOIN OrgType t ON t.OrgTypeId = o.OrgTypeId
	ORDER BY o.Organization
GO

-- ContactData.GetOrganizationByProject: the organizations on a project, columns as the list plus
-- 7 the certification number.
CREATE PROCEDURE OrganizationByProject
	@ProjectId int
AS
	SELECT 'Remove Organization' AS Button, o.Organization, t.OrgType AS OrganizationType, o.OrgID AS OrgId,
		o.TaxID, ISNULL(o.SBE, 0) AS SBE, ISNULL(o.DVBE, 0) AS DVBE, o.CertificationNumber
	FROM Organization o LEFT JOIN OrgType t ON t.OrgTypeId = o.OrgTypeId
	WHERE o.OrgID IN (SELECT OrgId FROM Org_ProjectRole WHERE ProjectId = @ProjectId)
	ORDER BY o.Organization
GO

-- ContactData.GetContactByOrganization: the organization's contacts on the project (1 name, 2 title,
-- 3 address, 4-8 phone, extension, cell, fax, e-mail, 9 key).
CREATE PROCEDURE ContactByOrganization
	@OrgId int,
	@ProjectId int
AS
	SELECT 'Remove Contact' AS Button, c.ContactLName + ',  ' + c.ContactFName AS FullName, c.ContactJobTitle,
		a.Address + ' ' + a.City + ' ' + a.State + ' ' + a.Zip AS Address, c.ContactPhone, c.ContactExtension,
		c.ContactCellPhone, c.ContactFax, c.ContactEmail, c.ContactID AS ContactId
	FROM Contact c
	JOIN Contact_Project cp ON cp.ContactId = c.ContactID AND cp.ProjectId = @ProjectId
	LEFT JOIN OrgAddress a ON a.OrgAddressID = c.OrgAddressID
	WHERE c.OrgID = @OrgId
	ORDER BY c.ContactLName, c.ContactFName
GO

-- ContactData.GetAddressByOrganization: the organization's addresses on the project (8 key, 9 flag).
CREATE PROCEDURE AddressByOrganization
	@OrgId int,
	@ProjectId int
AS
	SELECT 'Remove Org Address' AS Button, a.DepartmentOffice, a.Address, a.City, a.State, a.Zip,
		a.GeneralPhone, a.GeneralFax, a.OrgAddressID AS OrgAddressId, '0' AS DirtyFlag
	FROM OrgAddress a
	JOIN Org_Project_Address opa ON opa.OrgAddressId = a.OrgAddressID AND opa.ProjectId = @ProjectId
	WHERE a.OrgID = @OrgId
	ORDER BY a.DepartmentOffice, a.Address
GO

CREATE PROCEDURE OrganizationGet
	@OrgId int
AS
	SELECT OrgID, Organization, OrgTypeId, TaxID, SBE, DVBE, CertificationNumber FROM Organization WHERE OrgID = @OrgId
GO

CREATE PROCEDURE OrganizationInsert
	@Organization nvarchar(100),
	@OrgTypeId int,
	@TaxID nvarchar(20),
	@SBE bit,
	@DVBE bit,
	@CertificationNumber nvarchar(50)
AS
	INSERT INTO Organization (Organization, OrgTypeId, TaxID, SBE, DVBE, CertificationNumber)
	VALUES (@Organization, @OrgTypeId, @TaxID, @SBE, @DVBE, @CertificationNumber)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE OrganizationUpdate
	@OrgId int,
	@Organization nvarchar(100),
	@OrgTypeId int,
	@TaxID nvarchar(20),
	@SBE bit,
	@DVBE bit,
	@CertificationNumber nvarchar(50)
AS
	UPDATE Organization SET Organization = @Organization, OrgTypeId = @OrgTypeId, TaxID = @TaxID, SBE = @SBE,
		DVBE = @DVBE, CertificationNumber = @CertificationNumber
	WHERE OrgID = @OrgId
GO

-- ContactData.OrganizationDelete: its contacts stay in the master list without an organization.
CREATE PROCEDURE OrganizationDelete
	@OrgId int
AS
	UPDATE Contact SET OrgID = NULL, OrgAddressID = NULL WHERE OrgID = @OrgId
	DELETE FROM OrgAddress WHERE OrgID = @OrgId
	DELETE FROM Organization WHERE OrgID = @OrgId
GO

CREATE PROCEDURE OrgTypeList
AS
	SELECT OrgTypeId, OrgType FROM OrgType WHERE IsActive = 1 ORDER BY OrgType
GO

-- ContactData.OrgContactRemove: takes the organization, its addresses and its contacts off the project.
CREATE PROCEDURE OrgContactRemove
	@ProjectId int,
	@OrgId int
AS
	DELETE FROM Contact_Project WHERE ProjectId = @ProjectId AND ContactId IN (SELECT ContactID FROM Contact WHERE OrgID = @OrgId)
	DELETE FROM Org_Project_Address WHERE ProjectId = @ProjectId AND OrgId = @OrgId
	DELETE FROM Org_ProjectRole WHERE ProjectId = @ProjectId AND OrgId = @OrgId
GO

-- OrganizationData.OrgHasProjectContract / OrgHasProjectMatching: counts, 0 when none.
CREATE PROCEDURE OrgHasProjectContract
	@OrgId int,
	@ProjectId int
AS
	SELECT COUNT(*) FROM ContractDetails WHERE OrgId = @OrgId AND ProjectId = @ProjectId
GO

CREATE PROCEDURE OrgHasProjectMatching
	@OrgId int,
	@ProjectId int
AS
	SELECT COUNT(*) FROM MatchingFund WHERE OrgId = @OrgId AND ProjectId = @ProjectId
GO

-- LinkOrg, NewOrganization: puts the organization on the project (a row with no role when it has
-- none yet) and, when an address is given, that address.
CREATE PROCEDURE OrgProjectLink
	@OrgId int,
	@ProjectId int,
	@OrgAddressId int
AS
	IF NOT EXISTS (SELECT 1 FROM Org_ProjectRole WHERE OrgId = @OrgId AND ProjectId = @ProjectId)
		INSERT INTO Org_ProjectRole (OrgId, ProjectId, ProjectRoleId) VALUES (@OrgId, @ProjectId, NULL)
	IF @OrgAddressId IS NOT NULL AND NOT EXISTS (SELECT 1 FROM Org_Project_Address WHERE ProjectId = @ProjectId AND OrgId = @OrgId AND OrgAddressId = @OrgAddressId)
		INSERT INTO Org_Project_Address (ProjectId, OrgId, OrgAddressId) VALUES (@ProjectId, @OrgId, @OrgAddressId)
GO

-- Every address of an organization, with its one-line text, for the pick lists.
CREATE PROCEDURE OrgAddressList
	@OrgId int
AS
	SELECT OrgAddressID, ISNULL(DepartmentOffice + ': ', '') + ISNULL(Address, '') + ' ' + ISNULL(City, '') AS AddressText,
		DepartmentOffice, Address, City, State, Zip
	FROM OrgAddress WHERE OrgID = @OrgId ORDER BY DepartmentOffice, Address
GO

CREATE PROCEDURE OrgAddressGet
	@OrgAddressId int
AS
	SELECT OrgAddressID, OrgID, DepartmentOffice, Address, City, State, Zip, GeneralPhone, GeneralFax, OrgNotes
	FROM OrgAddress WHERE OrgAddressID = @OrgAddressId
GO

CREATE PROCEDURE OrgAddressInsert
	@OrgId int,
	@DepartmentOffice nvarchar(100),
	@Address nvarchar(100),
	@City nvarchar(50),
	@State nvarchar(20),
	@Zip nvarchar(10),
	@GeneralPhone nvarchar(20),
	@GeneralFax nvarchar(20),
	@OrgNotes nvarchar(max)
AS
	INSERT INTO OrgAddress (OrgID, DepartmentOffice, Address, City, State, Zip, GeneralPhone, GeneralFax, OrgNotes)
	VALUES (@OrgId, @DepartmentOffice, @Address, @City, @State, @Zip, @GeneralPhone, @GeneralFax, @OrgNotes)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE OrgAddressUpdate
	@OrgAddressId int,
	@DepartmentOffice nvarchar(100),
	@Address nvarchar(100),
	@City nvarchar(50),
	@State nvarchar(20),
	@Zip nvarchar(10),
	@GeneralPhone nvarchar(20),
	@GeneralFax nvarchar(20),
	@OrgNotes nvarchar(max)
AS
	UPDATE OrgAddress SET DepartmentOffice = @DepartmentOffice, Address = @Address, City = @City, State = @State,
		Zip = @Zip, GeneralPhone = @GeneralPhone, GeneralFax = @GeneralFax, OrgNotes = @OrgNotes
	WHERE OrgAddressID = @OrgAddressId
GO

CREATE PROCEDURE ContactGet
	@ContactId int
AS
	SELECT c.ContactID, c.OrgID, c.OrgAddressID, c.ContactFName, c.ContactLName, c.ContactJobTitle, c.ContactPhone,
		c.ContactExtension, c.ContactCellPhone, c.ContactFax, c.ContactEmail, o.Organization
	FROM Contact c LEFT JOIN Organization o ON o.OrgID = c.OrgID
	WHERE c.ContactID = @ContactId
GO

CREATE PROCEDURE ContactInsert
	@OrgId int,
	@OrgAddressId int,
	@ContactFName nvarchar(50),
	@ContactLName nvarchar(50),
	@ContactJobTitle nvarchar(100),
	@ContactPhone nvarchar(20),
	@ContactExtension nvarchar(10),
	@ContactCellPhone nvarchar(20),
	@ContactFax nvarchar(20),
	@ContactEmail nvarchar(100)
AS
	INSERT INTO Contact (OrgID, OrgAddressID, ContactFName, ContactLName, ContactJobTitle, ContactPhone,
		ContactExtension, ContactCellPhone, ContactFax, ContactEmail)
	VALUES (@OrgId, @OrgAddressId, @ContactFName, @ContactLName, @ContactJobTitle, @ContactPhone,
		@ContactExtension, @ContactCellPhone, @ContactFax, @ContactEmail)
	SELECT CAST(SCOPE_IDENTITY() AS int)
GO

CREATE PROCEDURE ContactUpdate
	@ContactId int,
	@OrgAddressId int,
	@ContactFName nvarchar(50),
	@ContactLName nvarchar(50),
	@ContactJobTitle nvarchar(100),
	@ContactPhone nvarchar(20),
	@ContactExtension nvarchar(10),
	@ContactCellPhone nvarchar(20),
	@ContactFax nvarchar(20),
	@ContactEmail nvarchar(100)
AS
	UPDATE Contact SET OrgAddressID = @OrgAddressId, ContactFName = @ContactFName, ContactLName = @ContactLName,
		ContactJobTitle = @ContactJobTitle, ContactPhone = @ContactPhone, ContactExtension = @ContactExtension,
		ContactCellPhone = @ContactCellPhone, ContactFax = @ContactFax, ContactEmail = @ContactEmail
	WHERE ContactID = @ContactId
GO

CREATE PROCEDURE ContactProjectInsert
	@ContactId int,
	@ProjectId int
AS
	IF NOT EXISTS (SELECT 1 FROM Contact_Project WHERE ContactId = @ContactId AND ProjectId = @ProjectId)
		INSERT INTO Contact_Project (ContactId, ProjectId) VALUES (@ContactId, @ProjectId)
GO

-- ProjectData.GetContactTypeByProject: the project's contacts of that contact type.
CREATE PROCEDURE ContactTypeByProject
	@ProjectId int,
	@ContactTypeId int
AS
	SELECT c.ContactID AS ContactId, c.ContactLName + ',  ' + c.ContactFName AS FullName, t.ContactType
	FROM Contact_Project cp
	JOIN Contact c ON c.ContactID = cp.ContactId
	JOIN ContactType t ON t.ContactTypeId = cp.ContactTypeId
	WHERE cp.ProjectId = @ProjectId AND cp.ContactTypeId = @ContactTypeId
	ORDER BY c.ContactLName, c.ContactFName
GO

-- ContactData.ContactRemove: takes the contact off the project.
CREATE PROCEDURE ContactRemove
	@ProjectId int,
	@ContactId int
AS
	DELETE FROM Contact_Project WHERE ContactId = @ContactId AND ProjectId = @ProjectId
GO

-- ContactData.OrgContactUnlink: the contact stays in the master list without an organization.
CREATE PROCEDURE OrgContactUnlink
	@ContactId int
AS
	UPDATE Contact SET OrgID = NULL, OrgAddressID = NULL WHERE ContactID = @ContactId
GO

CREATE PROCEDURE ContactOrgLink
	@ContactId int,
	@OrgId int
AS
	UPDATE Contact SET OrgID = @OrgId, OrgAddressID = NULL WHERE ContactID = @ContactId
GO

-- LinkContact: with a project, the organization's contacts not yet on it; else every contact
-- outside the organization.
CREATE PROCEDURE ContactLinkList
	@OrgId int,
	@ProjectId int
AS
	IF @ProjectId IS NOT NULL
		SELECT c.ContactID, c.ContactLName + ',  ' + c.ContactFName + ISNULL('   (' + o.Organization + ')', '') AS FullName
		FROM Contact c LEFT JOIN Organization o ON o.OrgID = c.OrgID
		WHERE c.OrgID = @OrgId AND c.ContactID NOT IN (SELECT ContactId FROM Contact_Project WHERE ProjectId = @ProjectId)
		ORDER BY c.ContactLName, c.ContactFName
	ELSE
		SELECT c.ContactID, c.ContactLName + ',  ' + c.ContactFName + ISNULL('   (' + o.Organization + ')', '') AS FullName
		FROM Contact c LEFT JOIN Organization o ON o.OrgID = c.OrgID
		WHERE c.OrgID IS NULL OR c.OrgID <> @OrgId
		ORDER BY c.ContactLName, c.ContactFName
GO
