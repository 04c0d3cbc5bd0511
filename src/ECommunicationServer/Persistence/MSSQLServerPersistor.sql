-- Schema of the SQL Server database used by MSSQLServerPersistor.

CREATE TABLE B2BResults (
    GUID         UNIQUEIDENTIFIER NOT NULL CONSTRAINT DF_B2BResults_GUID DEFAULT NEWID(),
    TypPozadavku INT              NOT NULL,
    Klic         NVARCHAR(255)    NOT NULL,
    Datum        DATETIME         NULL,
    DateCreated  DATETIME         NOT NULL,
    Data         VARBINARY(MAX)   NOT NULL,
    Employee     NVARCHAR(255)    NULL,
    [User]       NVARCHAR(255)    NULL,
    Computer     NVARCHAR(255)    NULL,
    GwUser       NVARCHAR(255)    NULL,
    CONSTRAINT PK_B2BResults PRIMARY KEY (GUID)
);
GO

CREATE INDEX IX_B2BResults_Lookup ON B2BResults (TypPozadavku, Klic, Datum, DateCreated);
GO

CREATE TABLE AppConfig (
    [Name]  NVARCHAR(128) NOT NULL,
    [Value] NVARCHAR(MAX) NULL,
    CONSTRAINT PK_AppConfig PRIMARY KEY ([Name])
);
GO
