-- ELO-Datenbank des ELODatevCommunicators (Microsoft SQL Server)
-- Tabellen, die der ELODatevCommunicator in der ELO-Datenbank liest und schreibt.
-- Anlage: dieses Skript in der ELO-Datenbank ausführen (z.B. sqlcmd -d <Datenbank> -i ELO-Database.sql).

-- Buchungen eines ELO-Exports (ELO -> Datev); ELO füllt die Tabelle, der Communicator setzt BookingTransferredToDatev.
CREATE TABLE dbo.tabBookings (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ExportID nvarchar(50) NOT NULL,
    VoucherNo1 nvarchar(50) NULL,
    VoucherNo2 nvarchar(50) NULL,
    VoucherDate datetime NULL,
    PerformanceDate datetime NULL,
    Amount decimal(18,2) NULL,
    CurrencyCode nvarchar(3) NULL,
    Account int NULL,
    ContraAccount int NULL,
    BookingKey int NULL,
    BookingText nvarchar(255) NULL,
    CostCenter nvarchar(50) NULL,
    L_L_Code int NULL,
    VATTaxrate decimal(18,4) NULL,
    AddInfoELO_GUID nvarchar(50) NULL,
    AddInfoVoucherNoComplete nvarchar(255) NULL,
    AddInfoBookingTextComplete nvarchar(255) NULL,
    BookingTransferredToDatev bit NOT NULL DEFAULT 0
);

-- Protokoll eines Laufes.
CREATE TABLE dbo.tabProtocol (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ExportID nvarchar(50) NULL,
    Status int NULL,
    Text nvarchar(max) NULL,
    BookingID int NULL,
    ELO_GUID nvarchar(50) NULL,
    TransferTimestamp nvarchar(20) NULL
);

-- Stammdaten aus Datev (Datev -> ELO).
CREATE TABLE dbo.tabImpersonalAccounts (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AccountNo int NULL,
    Description nvarchar(255) NULL,
    TaxType nvarchar(10) NULL,
    AutomaticFunction nvarchar(10) NULL,
    CurrentAmount decimal(18,2) NULL
);

CREATE TABLE dbo.tabCreditors (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CreditorNo int NULL,
    Name nvarchar(255) NULL,
    TaxID nvarchar(50) NULL,
    RegularPaymentCondition nvarchar(50) NULL,
    Street nvarchar(255) NULL,
    PostalCode nvarchar(20) NULL,
    City nvarchar(255) NULL,
    Country nvarchar(10) NULL
);

CREATE TABLE dbo.tabDebitors (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DebitorNo int NULL,
    Name nvarchar(255) NULL,
    TaxID nvarchar(50) NULL,
    RegularPaymentCondition nvarchar(50) NULL,
    Street nvarchar(255) NULL,
    PostalCode nvarchar(20) NULL,
    City nvarchar(255) NULL,
    Country nvarchar(10) NULL
);

CREATE TABLE dbo.tabAccountsPayableDueDates (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CreditorNo int NULL,
    DocumentField1 nvarchar(50) NULL,
    Date datetime2(7) NULL,
    DueToDate datetime2(7) NULL,
    DueToDays int NULL
);

CREATE TABLE dbo.tabBookingKeys (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TaxKeyNumber int NULL,
    Description nvarchar(255) NULL,
    ValidityDate int NULL,
    ValidFrom datetime2(7) NULL,
    TaxType nvarchar(50) NULL,
    TaxRate decimal(18,4) NULL
);

CREATE TABLE dbo.tabPaymentConditions (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Number int NULL,
    Description nvarchar(255) NULL
);

CREATE TABLE dbo.tabCostCenters (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Number nvarchar(50) NULL,
    Description nvarchar(255) NULL,
    ShortDescription nvarchar(50) NULL,
    Liable nvarchar(255) NULL
);

-- 13b-Codes (L+L) aus der Anwendungsdatenbank; ID ist der Code.
CREATE TABLE dbo.tabDatev_L_L_Codes (
    ID int NOT NULL PRIMARY KEY,
    ValidFrom datetime2(7) NULL,
    Description nvarchar(255) NULL
);
