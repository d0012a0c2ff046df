-- The database of the business layer, for SQLite. Each table is named after its entity class and
-- has a column per simple property; "<Table>_Log" holds the audit log of the records edited
-- through the CRUD BLLs and the two USMT dictionaries.

CREATE TABLE "Inspectorate" (
    "Id" INTEGER PRIMARY KEY,
    "Name" TEXT,
    "ShortPrintName" TEXT,
    "RegionCode" TEXT
);

CREATE TABLE "Inspector" (
    "Id" INTEGER PRIMARY KEY,
    "Login" TEXT UNIQUE,
    "FullName" TEXT,
    "InitialsName" TEXT,
    "Post" TEXT,
    "Inspectorate_Id" INTEGER REFERENCES "Inspectorate" ("Id"),
    "Password" TEXT,
    "PasswordDate" TEXT
);

CREATE TABLE "Option" (
    "Id" INTEGER PRIMARY KEY,
    "OptionType_Id" INTEGER NOT NULL,
    "Inspectorate_Id" INTEGER REFERENCES "Inspectorate" ("Id"),
    "ValueData" TEXT
);

CREATE TABLE "UserOption" (
    "Id" INTEGER PRIMARY KEY,
    "Inspector_Id" INTEGER NOT NULL REFERENCES "Inspector" ("Id"),
    "OptionTypeName" TEXT NOT NULL,
    "ValueData" TEXT
);

CREATE TABLE "IntegrationLog" (
    "Id" INTEGER PRIMARY KEY,
    "LogDate" TEXT NOT NULL,
    "Message" TEXT
);

CREATE TABLE "LoginAttempt" (
    "Id" INTEGER PRIMARY KEY,
    "Login" TEXT NOT NULL,
    "PC" TEXT,
    "StartDate" TEXT NOT NULL,
    "LastActivity" TEXT,
    "EndDate" TEXT,
    "Success" INTEGER NOT NULL
);

CREATE TABLE "PasswordChange" (
    "Id" INTEGER PRIMARY KEY,
    "Login" TEXT NOT NULL,
    "Hash" TEXT NOT NULL,
    "ChangeDate" TEXT NOT NULL
);

CREATE TABLE "Notification" (
    "Id" INTEGER PRIMARY KEY,
    "Text" TEXT NOT NULL,
    "TypeForGroup" TEXT,
    "Type" INTEGER,
    "CreateDate" TEXT NOT NULL
);

CREATE TABLE "USMTDictionaryCarName" (
    "Id" INTEGER PRIMARY KEY,
    "Name" TEXT
);

CREATE TABLE "USMTDictionarySpecialDocumentType" (
    "Id" INTEGER PRIMARY KEY,
    "Name" TEXT
);

CREATE TABLE "USMTCarRestrictionAboutRegistration" (
    "Id" INTEGER PRIMARY KEY,
    "ClaimAgency" TEXT,
    "ClaimAgencyOperator" TEXT,
    "ClaimAgencyRegionCode" TEXT,
    "CreateDate" TEXT,
    "StatePlateRegionCode" TEXT,
    "VehicleProductionYear" INTEGER,
    "USMTDictionaryCarName_Id" INTEGER REFERENCES "USMTDictionaryCarName" ("Id"),
    "VehicleTypeDictionary" TEXT
);

CREATE TABLE "USMTExcludeDateFromTheRegistry" (
    "Id" INTEGER PRIMARY KEY,
    "ClaimAgency" TEXT,
    "ClaimAgencyOperator" TEXT,
    "ClaimAgencyRegionCode" TEXT,
    "CreateDate" TEXT,
    "Type" INTEGER NOT NULL,
    "BlankNumberStart" TEXT,
    "BlankNumberEnd" TEXT
);

CREATE TABLE "USMTUnavailableDocuments" (
    "Id" INTEGER PRIMARY KEY,
    "ClaimAgency" TEXT,
    "ClaimAgencyOperator" TEXT,
    "ClaimAgencyRegionCode" TEXT,
    "CreateDate" TEXT,
    "DocumentRegionCode" TEXT,
    "USMTDictionarySpecialDocumentType_Id" INTEGER REFERENCES "USMTDictionarySpecialDocumentType" ("Id"),
    "DocumentSpecialProductType" TEXT
);

CREATE TABLE "USMTWrittenOrStealingSpecialDocument" (
    "Id" INTEGER PRIMARY KEY,
    "ClaimAgency" TEXT,
    "ClaimAgencyOperator" TEXT,
    "ClaimAgencyRegionCode" TEXT,
    "CreateDate" TEXT,
    "BlankRegionCode" TEXT,
    "USMTDictionarySpecialDocumentType_Id" INTEGER REFERENCES "USMTDictionarySpecialDocumentType" ("Id"),
    "BlankSpecialProductType" TEXT,
    "BlankNumberStart" TEXT,
    "BlankNumberEnd" TEXT
);

CREATE TABLE "USMTInformationMessage" (
    "Id" INTEGER PRIMARY KEY,
    "CreateDate" TEXT NOT NULL,
    "Kind" TEXT NOT NULL,
    "Content" TEXT
);

-- Audit logs: the action (INS, UPD, DEL), the entity's Id and its state as JSON after the action.
CREATE TABLE "Option_Log" ("Id" INTEGER PRIMARY KEY, "Entity_Id" INTEGER NOT NULL, "Action" TEXT NOT NULL, "State" TEXT NOT NULL, "LogDate" TEXT NOT NULL);
CREATE TABLE "USMTDictionaryCarName_Log" ("Id" INTEGER PRIMARY KEY, "Entity_Id" INTEGER NOT NULL, "Action" TEXT NOT NULL, "State" TEXT NOT NULL, "LogDate" TEXT NOT NULL);
CREATE TABLE "USMTDictionarySpecialDocumentType_Log" ("Id" INTEGER PRIMARY KEY, "Entity_Id" INTEGER NOT NULL, "Action" TEXT NOT NULL, "State" TEXT NOT NULL, "LogDate" TEXT NOT NULL);
CREATE TABLE "USMTCarRestrictionAboutRegistration_Log" ("Id" INTEGER PRIMARY KEY, "Entity_Id" INTEGER NOT NULL, "Action" TEXT NOT NULL, "State" TEXT NOT NULL, "LogDate" TEXT NOT NULL);
CREATE TABLE "USMTExcludeDateFromTheRegistry_Log" ("Id" INTEGER PRIMARY KEY, "Entity_Id" INTEGER NOT NULL, "Action" TEXT NOT NULL, "State" TEXT NOT NULL, "LogDate" TEXT NOT NULL);
CREATE TABLE "USMTUnavailableDocuments_Log" ("Id" INTEGER PRIMARY KEY, "Entity_Id" INTEGER NOT NULL, "Action" TEXT NOT NULL, "State" TEXT NOT NULL, "LogDate" TEXT NOT NULL);
CREATE TABLE "USMTWrittenOrStealingSpecialDocument_Log" ("Id" INTEGER PRIMARY KEY, "Entity_Id" INTEGER NOT NULL, "Action" TEXT NOT NULL, "State" TEXT NOT NULL, "LogDate" TEXT NOT NULL);
CREATE TABLE "USMTInformationMessage_Log" ("Id" INTEGER PRIMARY KEY, "Entity_Id" INTEGER NOT NULL, "Action" TEXT NOT NULL, "State" TEXT NOT NULL, "LogDate" TEXT NOT NULL);

-- Machines and their planned checkups.
CREATE TABLE "Car" (
    "Id" INTEGER PRIMARY KEY,
    "Inspectorate_Id" INTEGER REFERENCES "Inspectorate" ("Id"),
    "StatePlate" TEXT,
    "Mark" TEXT,
    "Owner" TEXT,
    "PlanCheckupDate" TEXT
);

CREATE VIEW "CarReportView" AS
SELECT "Id", "Inspectorate_Id", "StatePlate", "Mark", "Owner", "PlanCheckupDate" FROM "Car";

-- Administrative violations and the payment of their fines.
CREATE TABLE "AdministrativeViolation" (
    "Id" INTEGER PRIMARY KEY,
    "Inspectorate_Id" INTEGER REFERENCES "Inspectorate" ("Id"),
    "ProtocolNumber" TEXT,
    "Violator" TEXT,
    "FineSum" REAL,
    "PaidSum" REAL,
    "PaymentDate" TEXT
);

CREATE VIEW "PenaltyReportView" AS
SELECT "Id", "Inspectorate_Id", "ProtocolNumber", "Violator", "FineSum", "PaidSum", "PaymentDate" FROM "AdministrativeViolation";

-- Region-wide options a fresh database needs: the security options 260-265 switched off, and the
-- largest image size in KB (395).
INSERT INTO "Option" ("OptionType_Id", "Inspectorate_Id", "ValueData") VALUES
    (260, NULL, '0'),
    (261, NULL, '0'),
    (262, NULL, '0'),
    (263, NULL, '0'),
    (264, NULL, '0'),
    (265, NULL, '0'),
    (395, NULL, '1024');
