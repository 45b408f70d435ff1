-- Schema of Collector.sdf, the wizard's own lists: SqlCeEngine.CreateDatabase, then each statement of this script in turn.

CREATE TABLE CT00_Contact (
    RowID int PRIMARY KEY,
    CustomerContactName nvarchar(255),
    CustomerContactEmail nvarchar(255),
    CompanyName nvarchar(255),
    CompanyAddr1 nvarchar(255),
    CompanyAddr2 nvarchar(255),
    CompanyCityStateZip nvarchar(255),
    CompanyTelephone nvarchar(255),
    IBMContactName nvarchar(255),
    IBMContactEmail nvarchar(255),
    BizPartnerName nvarchar(255),
    BizPartnerAddr1 nvarchar(255),
    BizPartnerAddr2 nvarchar(255),
    BizPartnerCityStateZip nvarchar(255),
    BizPartnerTelephone nvarchar(255)
);

CREATE TABLE CT01_Computer (
    ComputerName nvarchar(255) PRIMARY KEY,
    Status nvarchar(255),
    Selected nvarchar(255)
);

CREATE TABLE CT02_Host (
    HostName nvarchar(255) PRIMARY KEY,
    GangliaPort nvarchar(255),
    Vendor nvarchar(255),
    Model nvarchar(255),
    Status nvarchar(255),
    Selected nvarchar(255)
);

CREATE TABLE CT03_ESXI (
    ESXIHostName nvarchar(255) PRIMARY KEY,
    username nvarchar(255),
    password nvarchar(255),
    vendor nvarchar(255),
    model nvarchar(255),
    status nvarchar(255),
    selected nvarchar(255)
);
