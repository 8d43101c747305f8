-- Users, the ten user roles and the login check (UserData.GetUser, GetUserRoles, GlobalSettings.SetSecurity).

CREATE TABLE [User] (
	UserId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	UserName nvarchar(50) NOT NULL UNIQUE,
	Password nvarchar(50) NOT NULL,
	IsActive bit NOT NULL DEFAULT 1,
	RoleId int NULL
)
GO

-- The ids 1..10 are hard-coded in GlobalSettings.SetSecurity.
CREATE TABLE UserRole (
	UserRoleId int NOT NULL PRIMARY KEY,
	UserRoleName nvarchar(50) NOT NULL
)
GO

CREATE TABLE User_UserRole (
	UserId int NOT NULL,
	UserRoleId int NOT NULL,
	PRIMARY KEY (UserId, UserRoleId)
)
GO

INSERT INTO UserRole (UserRoleId, UserRoleName) VALUES (1, 'Administrator')
INSERT INTO UserRole (UserRoleId, UserRoleName) VALUES (2, 'Project Manager')
INSERT INTO UserRole (UserRoleId, UserRoleName) VALUES (3, 'Contracts Manager')
INSERT INTO UserRole (UserRoleId, UserRoleName) VALUES (4, 'Contracts Staff')
INSERT INTO UserRole (UserRoleId, UserRoleName) VALUES (5, 'Accounting Manager')
INSERT INTO UserRole (UserRoleId, UserRoleName) VALUES (6, 'North Coast Regional Manager')
INSERT INTO UserRole (UserRoleId, UserRoleName) VALUES (7, 'Bay Regional Manager')
INSERT INTO UserRole (UserRoleId, UserRoleName) VALUES (8, 'Central Coast Regional Manager')
INSERT INTO UserRole (UserRoleId, UserRoleName) VALUES (9, 'South Coast Regional Manager')
INSERT INTO UserRole (UserRoleId, UserRoleName) VALUES (10, 'Ocean Protection Council Regional Manager')
GO

-- The administrator login (admin / admin) holds every role, so every screen can be used.
INSERT INTO [User] (UserName, Password, IsActive, RoleId) VALUES ('admin', 'admin', 1, 1)
INSERT INTO User_UserRole (UserId, UserRoleId) SELECT u.UserId, r.UserRoleId FROM [User] u, UserRole r WHERE u.UserName = 'admin'
GO

-- The login check: one row for an active user whose name and password match, none otherwise.
CREATE PROCEDURE UserGet
	@UserName nvarchar(50),
	@Password nvarchar(50)
AS
	SELECT UserId, UserName, IsActive
	FROM [User]
	WHERE UserName = @UserName AND Password = @Password AND IsActive = 1
GO
