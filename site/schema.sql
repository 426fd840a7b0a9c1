-- Tables of Mono's SqliteMembershipProvider and SqliteRoleProvider, which do not create them.
CREATE TABLE Users (
  pId CHAR(36) NOT NULL PRIMARY KEY,
  Username VARCHAR(255) NOT NULL COLLATE NOCASE,
  ApplicationName VARCHAR(255) NOT NULL,
  Email VARCHAR(128) NOT NULL,
  Comment VARCHAR(128),
  Password VARCHAR(255) NOT NULL,
  PasswordQuestion VARCHAR(255),
  PasswordAnswer VARCHAR(255) NOT NULL ON CONFLICT REPLACE DEFAULT '',
  IsApproved BIT,
  LastActivityDate DATETIME,
  LastLoginDate DATETIME,
  LastPasswordChangedDate DATETIME,
  CreationDate DATETIME,
  IsLockedOut BIT,
  LastLockedOutDate DATETIME,
  FailedPasswordAttemptCount INTEGER,
  FailedPasswordAttemptWindowStart DATETIME,
  FailedPasswordAnswerAttemptCount INTEGER,
  FailedPasswordAnswerAttemptWindowStart DATETIME,
  UNIQUE (Username, ApplicationName)
);
CREATE TABLE Roles (
  Rolename VARCHAR(255) NOT NULL,
  ApplicationName VARCHAR(255) NOT NULL,
  PRIMARY KEY (Rolename, ApplicationName)
);
CREATE TABLE UsersInRoles (
  Username VARCHAR(255) NOT NULL COLLATE NOCASE,
  Rolename VARCHAR(255) NOT NULL,
  ApplicationName VARCHAR(255) NOT NULL,
  PRIMARY KEY (Username, Rolename, ApplicationName)
);
