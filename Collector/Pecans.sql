-- Schema of Pecans.sdf, the collected data: SqlCeEngine.CreateDatabase, then each statement of this script in turn.

CREATE TABLE Collection (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    StartTime datetime,
    EndTime datetime,
    Notes nvarchar(255)
);

CREATE TABLE CollectorInfo (
    Version int
);

CREATE TABLE GangliaPerfData (
    ID bigint NOT NULL,
    IP_Addr nvarchar(15) NOT NULL,
    time_stamp datetime NOT NULL,
    load_one float,
    load_five float,
    load_fifteen float,
    proc_run bigint,
    proc_total bigint,
    disk_free float,
    swap_free float,
    mem_cached float,
    mem_free float,
    mem_buffers float,
    mem_shared float,
    pkts_in float,
    pkts_out float,
    bytes_in float,
    bytes_out float,
    cpu_aidle float,
    cpu_user float,
    cpu_nice float,
    cpu_idle float,
    cpu_system float,
    cpu_wio float,
    part_max_used float,
    disk_read float,
    disk_write float,
    cpu_entitlement float,
    cpu_pool_idle float,
    cpu_used float,
    mem_total float,
    os_release nvarchar(64),
    os_name nvarchar(64),
    machine_type nvarchar(64),
    cpu_num bigint,
    cpu_speed bigint,
    swap_total float,
    boottime bigint,
    disk_total float,
    capped nvarchar(100),
    cpu_in_machine int,
    kernel64bit nvarchar(100),
    lpar nvarchar(100),
    lpar_name nvarchar(100),
    lpar_num int,
    oslevel nvarchar(100),
    serial_num nvarchar(100),
    smt nvarchar(100),
    splpar nvarchar(100),
    weight int,
    cpu_in_lpar int,
    cpu_in_pool int,
    PRIMARY KEY (ID, IP_Addr, time_stamp)
);

CREATE TABLE ErrorLog (
    ID bigint,
    TimeStamp datetime,
    Source nvarchar(255),
    Message nvarchar(255)
);

CREATE TABLE Contact (
    ID bigint,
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

CREATE TABLE Computer (
    ID bigint,
    Name nvarchar(255),
    Domain nvarchar(255),
    Manufacturer nvarchar(255),
    Model nvarchar(255),
    Description nvarchar(255),
    SystemType nvarchar(255),
    report bit,
    RPE nvarchar(255),
    RPEVal int,
    DomainRole nvarchar(255),
    LogicalProcessors int,
    PhysicalProcessors int,
    PhysicalMemory bigint,
    OSType nvarchar(255),
    OSName nvarchar(255),
    OSVersion nvarchar(255),
    SPMajor smallint,
    SPMinor smallint
);

CREATE TABLE Processor (
    ID bigint,
    Name nvarchar(255),
    Domain nvarchar(255),
    DeviceID nvarchar(255),
    ProcessorID nvarchar(255),
    Label nvarchar(255),
    Description nvarchar(255),
    Manufacturer nvarchar(255),
    Architecture nvarchar(255),
    Family nvarchar(255),
    AddressWidth smallint,
    DataWidth smallint,
    ClockSpeed int,
    Cores int,
    LogicalProcessors int,
    Status nvarchar(255)
);

CREATE TABLE Memory (
    ID bigint,
    Name nvarchar(255),
    Domain nvarchar(255),
    DeviceID nvarchar(255),
    Locator nvarchar(255),
    Bank nvarchar(255),
    SerialNumber nvarchar(255),
    Manufacturer nvarchar(255),
    Model nvarchar(255),
    FormFactor nvarchar(255),
    MemoryType nvarchar(255),
    TypeDetail nvarchar(255),
    Label nvarchar(255),
    Description nvarchar(255),
    Caption nvarchar(255),
    Speed int,
    Capacity bigint,
    DataWidth smallint
);

CREATE TABLE LogicalDisk (
    ID bigint,
    Name nvarchar(255),
    Domain nvarchar(255),
    DeviceID nvarchar(255),
    SerialNumber nvarchar(255),
    MediaType nvarchar(255),
    Label nvarchar(255),
    Description nvarchar(255),
    FileSystem nvarchar(255),
    Size bigint,
    FreeSpace bigint
);

CREATE TABLE WindowsPerfData (
    ID bigint,
    Name nvarchar(255),
    Domain nvarchar(255),
    TimeStamp datetime,
    ProcessorBusy smallint,
    FreeMemory bigint,
    PageReadsPerSec int,
    PageWritesPerSec int,
    PagesInputPerSec int,
    PagesOutputPerSec int,
    DiskFreeSpaceMB bigint,
    DiskFreeSpacePct smallint,
    DiskBusy smallint,
    DiskTransfersPerSec int,
    DiskReadsPerSec int,
    DiskWritesPerSec int,
    DiskBytesPerSec bigint,
    DiskReadBytesPerSec bigint,
    DiskWriteBytesPerSec bigint,
    DiskQueueLength bigint,
    NetBandwidth bigint,
    NetBytesTotalPerSec bigint,
    NetBytesSentPerSec bigint,
    NetBytesReceivedPerSec bigint,
    NetPacketsTotalPerSec bigint,
    NetPacketsSentPerSec bigint,
    NetPacketsReceivedPerSec bigint
);

CREATE TABLE WindowsProcRawData (
    ID bigint,
    Name nvarchar(255),
    Domain nvarchar(255),
    TimeStamp datetime,
    ProcessID int,
    ParentID int,
    ProcessName nvarchar(255),
    TimeStamp_Sys100NS bigint,
    Frequency_Sys100NS bigint,
    PercentProcessorTime bigint
);

CREATE TABLE esxiHost (
    ID bigint,
    IP_ADDR nvarchar(255),
    CPUModel nvarchar(255),
    VMmodel nvarchar(255),
    Vendor nvarchar(255),
    apiType nvarchar(255),
    MemSize bigint,
    CPUMhz float,
    NumCores smallint,
    NumThreads smallint,
    HostName nvarchar(255),
    Port int,
    NumHBAs int,
    NumNICs int,
    NumOSPkgs smallint,
    TZName nvarchar(255),
    TZOffset int,
    report bit
);

CREATE TABLE esxiPerf (
    ID bigint,
    IP_ADDR nvarchar(255),
    timestamp datetime,
    PctCPU float,
    PctMem float,
    RateRecvKBS float,
    RateTranKBS float,
    RateMemSwapOut float,
    RateMemSwapIn float,
    RateDiskIO float,
    RateDiskRd float,
    RateDiskWrt float
);

CREATE TABLE nmonHost (
    ID bigint,
    IP_ADDR nvarchar(255),
    name nvarchar(255),
    timestamp datetime,
    timezone nvarchar(255),
    OS nvarchar(255),
    cmd nvarchar(255),
    interval int,
    num_snaps bigint,
    num_cpu int,
    sys_model nvarchar(255),
    serial_num nvarchar(255),
    mem_tot nvarchar(255),
    swap_tot nvarchar(255),
    MHz nvarchar(255),
    processor nvarchar(255),
    lpname nvarchar(255),
    lptype nvarchar(255),
    lpmode nvarchar(255),
    lpecap nvarchar(255),
    lpolvcpu nvarchar(255),
    lpmxvcpu nvarchar(255),
    lpmnvcpu nvarchar(255),
    lpvcapwt nvarchar(255),
    lpmincap nvarchar(255),
    lpmaxcap nvarchar(255),
    lpmxphycpu nvarchar(255),
    lpactphycpu nvarchar(255),
    lpphyscpupct nvarchar(255),
    Vendor nvarchar(255),
    Model nvarchar(255),
    SMT nvarchar(255),
    report bit,
    PRIMARY KEY (ID, IP_ADDR)
);

CREATE TABLE nmonPerf (
    ID bigint,
    IP_ADDR nvarchar(255),
    timestamp datetime,
    cpu_sys real,
    cpu_user real,
    cpu_wio real,
    cpu_idle real,
    rmem_free real,
    disk_rdkbs real,
    disk_wtkbs real,
    disk_xfers real,
    net_rdkbs real,
    net_wtkbs real,
    LPARphysCPU nvarchar(255),
    LPARcapped nvarchar(255),
    LPARsharedMode nvarchar(255),
    LPARmaxCPU nvarchar(255),
    LPARentitled nvarchar(255),
    LPARvirtCPU nvarchar(255),
    LPARweight nvarchar(255),
    LPARpoolIdle real,
    LPARpoolCPUs nvarchar(255),
    PRIMARY KEY (ID, IP_ADDR, timestamp)
);

CREATE TABLE Host (
    ID bigint,
    IP_Addr nvarchar(255),
    NAME nvarchar(255),
    RPE2_name nvarchar(255),
    RPE2_val int,
    report bit,
    Vendor nvarchar(255),
    Model nvarchar(255)
);

INSERT INTO CollectorInfo (Version) VALUES (1530);
