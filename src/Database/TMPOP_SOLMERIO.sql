-- POP database (TMPOP_SOLMERIO) for SQL Server: the tables and the stored procedures that
-- LIB/DBMsSQL.cs calls by the names in LIB/Families.cs (eSP). Each procedure takes the properties
-- of the entity its callers pass (DBMsSQL.setProcParam leaves out the null ones, so every
-- parameter has a default), answers with the entity's columns, and returns @TotalQuery (rows
-- touched) and @sVal ('' on success, else the error that XProc.SetProc shows).
-- An index of 0 (or an empty text) reads, and deletes, every row: the daily copy from the MES
-- clears a table that way before it writes it again. A delete sent with no index deletes nothing.
-- Create: sqlcmd -S <server> -Q "CREATE DATABASE TMPOP_SOLMERIO" ; sqlcmd -S <server> -d TMPOP_SOLMERIO -i src/Database/TMPOP_SOLMERIO.sql

CREATE TABLE dbo.XPCUSER (
    USR_Idx INT IDENTITY(1,1) PRIMARY KEY,
    USR_Name NVARCHAR(200) NULL,
    USR_ID NVARCHAR(200) NULL,
    USR_PWD NVARCHAR(200) NULL,
    USR_Auth BIT NULL,
    USR_Contact NVARCHAR(200) NULL,
    USR_Address NVARCHAR(200) NULL,
    USR_Memo NVARCHAR(200) NULL
);
GO
CREATE TABLE dbo.XPCLINE (
    LIN_Idx INT IDENTITY(1,1) PRIMARY KEY,
    LIN_Cd NVARCHAR(200) NULL,
    LIN_Name NVARCHAR(200) NULL,
    LIN_FacCd NVARCHAR(200) NULL,
    LIN_PrcCd NVARCHAR(200) NULL,
    LIN_Memo NVARCHAR(200) NULL
);
GO
CREATE TABLE dbo.XPCPROCESS (
    PRC_Idx INT IDENTITY(1,1) PRIMARY KEY,
    LIN_Idx INT NULL,
    PRC_Name NVARCHAR(200) NULL,
    PRC_Place NVARCHAR(200) NULL,
    PRC_Memo NVARCHAR(200) NULL
);
GO
CREATE TABLE dbo.XPCEQUIP (
    EQU_Idx INT IDENTITY(1,1) PRIMARY KEY,
    EQU_No NVARCHAR(200) NULL,
    EQU_Name NVARCHAR(200) NULL,
    EQU_Type NVARCHAR(200) NULL,
    EQU_Grp1 NVARCHAR(200) NULL,
    EQU_Grp2 NVARCHAR(200) NULL,
    EQU_SetDT NVARCHAR(200) NULL,
    EQU_OutDT NVARCHAR(200) NULL,
    EQU_Maker NVARCHAR(200) NULL,
    EQU_MakeDT NVARCHAR(200) NULL,
    EQU_ChkDept NVARCHAR(200) NULL,
    EQU_ChkEmp NVARCHAR(200) NULL,
    EQU_FacCd NVARCHAR(200) NULL,
    EQU_WcCd NVARCHAR(200) NULL,
    EQU_POP BIT NULL,
    EQU_SPC BIT NULL,
    EQU_UseRemote BIT NULL,
    EQU_ValueRemote INT NULL,
    EQU_NgCnt INT NULL,
    EQU_Memo NVARCHAR(200) NULL,
    EQU_IsDel NVARCHAR(200) NULL,
    EQU_Sort INT NULL
);
GO
CREATE TABLE dbo.XPCITEM (
    ITM_Idx INT IDENTITY(1,1) PRIMARY KEY,
    ITM_sName NVARCHAR(200) NULL,
    ITM_cCode NVARCHAR(200) NULL,
    ITM_sCode NVARCHAR(200) NULL,
    ITM_cItemType NVARCHAR(200) NULL,
    ITM_sItemType NVARCHAR(200) NULL,
    ITM_FacCd NVARCHAR(200) NULL,
    ITM_WcCd NVARCHAR(200) NULL,
    ITM_Memo NVARCHAR(200) NULL,
    ITM_Enabled NVARCHAR(200) NULL
);
GO
CREATE TABLE dbo.XPCMODEL (
    MDL_Idx INT IDENTITY(1,1) PRIMARY KEY,
    MDL_Name NVARCHAR(200) NULL,
    MDL_Memo NVARCHAR(200) NULL
);
GO
CREATE TABLE dbo.XPCSPEC (
    SPC_Idx INT IDENTITY(1,1) PRIMARY KEY,
    MDL_Idx INT NULL,
    ITM_Idx INT NULL,
    SPC_Name NVARCHAR(200) NULL,
    SPC_Number INT NULL,
    SPC_Standard REAL NULL,
    SPC_LCL REAL NULL,
    SPC_UCL REAL NULL,
    SPC_LSL REAL NULL,
    SPC_USL REAL NULL,
    SPC_Memo NVARCHAR(200) NULL
);
GO
CREATE TABLE dbo.XPCIOT (
    IOT_Idx INT IDENTITY(1,1) PRIMARY KEY,
    IOT_Code NVARCHAR(200) NULL,
    IOT_Name NVARCHAR(200) NULL,
    IOT_Type NVARCHAR(200) NULL,
    IOT_IP NVARCHAR(200) NULL,
    IOT_Memo NVARCHAR(200) NULL,
    EQU_No NVARCHAR(200) NULL
);
GO
CREATE TABLE dbo.XPCCODE (
    COM_Idx INT IDENTITY(1,1) PRIMARY KEY,
    COM_Category NVARCHAR(200) NULL,
    COM_CategoryName NVARCHAR(200) NULL,
    COM_Code NVARCHAR(200) NULL,
    COM_CodeName NVARCHAR(200) NULL,
    COM_iSeq INT NULL
);
GO
CREATE TABLE dbo.XPCUNOPER (
    UOP_SeqCd INT IDENTITY(1,1) PRIMARY KEY,
    UOP_WoNo NVARCHAR(200) NULL,
    UOP_StopCd NVARCHAR(200) NULL,
    UOP_StopCdName NVARCHAR(200) NULL,
    UOP_StopNo NVARCHAR(200) NULL,
    UOP_StartDt NVARCHAR(200) NULL,
    UOP_EndDt NVARCHAR(200) NULL,
    UOP_StopMin INT NULL,
    UOP_PwNo NVARCHAR(200) NULL,
    UOP_FacCd NVARCHAR(200) NULL,
    UOP_WcCd NVARCHAR(200) NULL,
    UOP_StopDt NVARCHAR(200) NULL,
    UOP_DnBc NVARCHAR(200) NULL,
    UOP_FaNo NVARCHAR(200) NULL,
    UOP_RegID NVARCHAR(200) NULL
);
GO
CREATE TABLE dbo.XPCDATA (
    DAT_Idx INT IDENTITY(1,1) PRIMARY KEY,
    DAT_Type NVARCHAR(200) NULL,
    DAT_IP NVARCHAR(200) NULL,
    DAT_Number INT NULL,
    DAT_Value FLOAT NULL,
    DAT_LED1 INT NULL,
    DAT_LED2 INT NULL,
    DAT_LED3 INT NULL,
    DAT_LED4 INT NULL,
    DAT_StartDT DATETIME NULL
);
GO
-- Measurements of the inspection equipment per model, item and spec, written by the equipment;
-- the SPC chart screens read them through XPCDATA_TC_CHART_GET.
CREATE TABLE dbo.XPCDATA_TC (
    DAT_Idx INT IDENTITY(1,1) PRIMARY KEY,
    EQU_Idx INT NULL,
    MDL_Idx INT NULL,
    ITM_Idx INT NULL,
    SPC_Idx INT NULL,
    DAT_Value1 FLOAT NULL,
    DAT_NGOK1 NVARCHAR(10) NULL,
    DAT_Value2 FLOAT NULL,
    DAT_NGOK2 NVARCHAR(10) NULL,
    DAT_CreateDT DATETIME NOT NULL DEFAULT GETDATE()
);
GO
CREATE TABLE dbo.XPCFACTORY (
    FAC_Idx INT IDENTITY(1,1) PRIMARY KEY,
    FAC_Cd NVARCHAR(200) NULL,
    FAC_Name NVARCHAR(200) NULL,
    FAC_BsCd NVARCHAR(200) NULL,
    FAC_CoCd NVARCHAR(200) NULL,
    FAC_Cid NVARCHAR(200) NULL
);
GO
CREATE TABLE dbo.XPCBAD (
    XBD_WoNo NVARCHAR(200) NULL,
    XBD_Date NVARCHAR(200) NULL,
    XBD_Type NVARCHAR(200) NULL,
    XBD_Bc NVARCHAR(200) NULL,
    XBD_Name NVARCHAR(200) NULL,
    XBD_Qty INT NULL,
    XBD_BadNo NVARCHAR(200) NULL,
    XBD_PwNo NVARCHAR(200) NULL,
    XBD_FacCd NVARCHAR(200) NULL,
    XBD_WcCd NVARCHAR(200) NULL,
    XBD_Idx INT IDENTITY(1,1) PRIMARY KEY
);
GO
CREATE TABLE dbo.XPCEMPLOYEE (
    XEP_Cd NVARCHAR(200) NULL,
    XEP_Name NVARCHAR(200) NULL,
    XEP_DeptCd NVARCHAR(200) NULL,
    XEP_DeptName NVARCHAR(200) NULL
);
GO
CREATE TABLE dbo.XPCSYSTEMUSER (
    SYS_Cd NVARCHAR(200) NULL,
    SYS_Name NVARCHAR(200) NULL,
    SYS_Pwd NVARCHAR(200) NULL,
    SYS_CoCd NVARCHAR(200) NULL,
    SYS_FacCd NVARCHAR(200) NULL
);
GO
CREATE TABLE dbo.XPCNONWORK (
    XNW_CD NVARCHAR(200) NULL,
    XNW_NM NVARCHAR(200) NULL,
    XNW_GRPCD NVARCHAR(200) NULL,
    XNW_CID NVARCHAR(200) NULL
);
GO

CREATE PROCEDURE dbo.XPCUSER_GET
    @No NVARCHAR(200) = NULL,
    @USR_Idx INT = NULL,
    @USR_Name NVARCHAR(200) = NULL,
    @USR_ID NVARCHAR(200) = NULL,
    @USR_PWD NVARCHAR(200) = NULL,
    @USR_Auth BIT = NULL,
    @USR_Contact NVARCHAR(200) = NULL,
    @USR_Address NVARCHAR(200) = NULL,
    @USR_Memo NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        SELECT * FROM dbo.XPCUSER WHERE (ISNULL(@USR_Idx, 0) = 0 OR USR_Idx = @USR_Idx) ORDER BY USR_Idx;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCUSER_SET
    @No NVARCHAR(200) = NULL,
    @USR_Idx INT = NULL,
    @USR_Name NVARCHAR(200) = NULL,
    @USR_ID NVARCHAR(200) = NULL,
    @USR_PWD NVARCHAR(200) = NULL,
    @USR_Auth BIT = NULL,
    @USR_Contact NVARCHAR(200) = NULL,
    @USR_Address NVARCHAR(200) = NULL,
    @USR_Memo NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        IF ISNULL(@USR_Idx, 0) = 0
            INSERT INTO dbo.XPCUSER (USR_Name, USR_ID, USR_PWD, USR_Auth, USR_Contact, USR_Address, USR_Memo)
            VALUES (@USR_Name, @USR_ID, @USR_PWD, @USR_Auth, @USR_Contact, @USR_Address, @USR_Memo);
        ELSE
            UPDATE dbo.XPCUSER SET USR_Name = @USR_Name, USR_ID = @USR_ID, USR_PWD = @USR_PWD, USR_Auth = @USR_Auth, USR_Contact = @USR_Contact, USR_Address = @USR_Address, USR_Memo = @USR_Memo
            WHERE USR_Idx = @USR_Idx;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCUSER_DEL
    @No NVARCHAR(200) = NULL,
    @USR_Idx INT = NULL,
    @USR_Name NVARCHAR(200) = NULL,
    @USR_ID NVARCHAR(200) = NULL,
    @USR_PWD NVARCHAR(200) = NULL,
    @USR_Auth BIT = NULL,
    @USR_Contact NVARCHAR(200) = NULL,
    @USR_Address NVARCHAR(200) = NULL,
    @USR_Memo NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        DELETE FROM dbo.XPCUSER WHERE USR_Idx = @USR_Idx;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCLINE_GET
    @LIN_Idx INT = NULL,
    @LIN_Cd NVARCHAR(200) = NULL,
    @LIN_Name NVARCHAR(200) = NULL,
    @LIN_FacCd NVARCHAR(200) = NULL,
    @LIN_PrcCd NVARCHAR(200) = NULL,
    @LIN_Memo NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        SELECT * FROM dbo.XPCLINE
        WHERE (ISNULL(@LIN_Idx, 0) = 0 OR LIN_Idx = @LIN_Idx) AND (@LIN_Cd IS NULL OR LIN_Cd LIKE @LIN_Cd + '%') AND (@LIN_FacCd IS NULL OR @LIN_FacCd = '' OR LIN_FacCd = @LIN_FacCd)
        ORDER BY LIN_Cd;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCLINE_SET
    @LIN_Idx INT = NULL,
    @LIN_Cd NVARCHAR(200) = NULL,
    @LIN_Name NVARCHAR(200) = NULL,
    @LIN_FacCd NVARCHAR(200) = NULL,
    @LIN_PrcCd NVARCHAR(200) = NULL,
    @LIN_Memo NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        IF ISNULL(@LIN_Idx, 0) = 0
            INSERT INTO dbo.XPCLINE (LIN_Cd, LIN_Name, LIN_FacCd, LIN_PrcCd, LIN_Memo)
            VALUES (@LIN_Cd, @LIN_Name, @LIN_FacCd, @LIN_PrcCd, @LIN_Memo);
        ELSE
            UPDATE dbo.XPCLINE SET LIN_Cd = @LIN_Cd, LIN_Name = @LIN_Name, LIN_FacCd = @LIN_FacCd, LIN_PrcCd = @LIN_PrcCd, LIN_Memo = @LIN_Memo
            WHERE LIN_Idx = @LIN_Idx;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCLINE_DEL
    @LIN_Idx INT = NULL,
    @LIN_Cd NVARCHAR(200) = NULL,
    @LIN_Name NVARCHAR(200) = NULL,
    @LIN_FacCd NVARCHAR(200) = NULL,
    @LIN_PrcCd NVARCHAR(200) = NULL,
    @LIN_Memo NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        DELETE FROM dbo.XPCLINE WHERE (@LIN_Idx = 0 OR LIN_Idx = @LIN_Idx);
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCPROCESS_GET
    @No NVARCHAR(200) = NULL,
    @PRC_Idx INT = NULL,
    @LIN_Idx INT = NULL,
    @LIN_Name NVARCHAR(200) = NULL,
    @PRC_Name NVARCHAR(200) = NULL,
    @PRC_Place NVARCHAR(200) = NULL,
    @PRC_Memo NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        SELECT p.*, l.LIN_Name FROM dbo.XPCPROCESS p LEFT JOIN dbo.XPCLINE l ON l.LIN_Idx = p.LIN_Idx
        WHERE (ISNULL(@LIN_Idx, 0) = 0 OR p.LIN_Idx = @LIN_Idx) AND (ISNULL(@PRC_Idx, 0) = 0 OR p.PRC_Idx = @PRC_Idx)
        ORDER BY p.PRC_Idx;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCEQUIP_GET
    @EQU_Idx INT = NULL,
    @EQU_No NVARCHAR(200) = NULL,
    @EQU_Name NVARCHAR(200) = NULL,
    @EQU_Type NVARCHAR(200) = NULL,
    @EQU_Grp1 NVARCHAR(200) = NULL,
    @EQU_Grp2 NVARCHAR(200) = NULL,
    @EQU_SetDT NVARCHAR(200) = NULL,
    @EQU_OutDT NVARCHAR(200) = NULL,
    @EQU_Maker NVARCHAR(200) = NULL,
    @EQU_MakeDT NVARCHAR(200) = NULL,
    @EQU_ChkDept NVARCHAR(200) = NULL,
    @EQU_ChkEmp NVARCHAR(200) = NULL,
    @EQU_FacCd NVARCHAR(200) = NULL,
    @EQU_WcCd NVARCHAR(200) = NULL,
    @EQU_POP BIT = NULL,
    @EQU_SPC BIT = NULL,
    @EQU_UseRemote BIT = NULL,
    @EQU_ValueRemote INT = NULL,
    @EQU_NgCnt INT = NULL,
    @EQU_Memo NVARCHAR(200) = NULL,
    @EQU_IsDel NVARCHAR(200) = NULL,
    @EQU_Sort INT = NULL,
    @IOT_Idx INT = NULL,
    @IOT_Code NVARCHAR(200) = NULL,
    @IOT_Name NVARCHAR(200) = NULL,
    @IOT_Type NVARCHAR(200) = NULL,
    @IOT_IP NVARCHAR(200) = NULL,
    @IOT_Memo NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        SELECT * FROM dbo.XPCEQUIP WHERE (ISNULL(@EQU_Idx, 0) = 0 OR EQU_Idx = @EQU_Idx) AND (@EQU_WcCd IS NULL OR @EQU_WcCd = '' OR EQU_WcCd = @EQU_WcCd)
        ORDER BY EQU_Sort, EQU_No;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCEQUIP_SET
    @EQU_Idx INT = NULL,
    @EQU_No NVARCHAR(200) = NULL,
    @EQU_Name NVARCHAR(200) = NULL,
    @EQU_Type NVARCHAR(200) = NULL,
    @EQU_Grp1 NVARCHAR(200) = NULL,
    @EQU_Grp2 NVARCHAR(200) = NULL,
    @EQU_SetDT NVARCHAR(200) = NULL,
    @EQU_OutDT NVARCHAR(200) = NULL,
    @EQU_Maker NVARCHAR(200) = NULL,
    @EQU_MakeDT NVARCHAR(200) = NULL,
    @EQU_ChkDept NVARCHAR(200) = NULL,
    @EQU_ChkEmp NVARCHAR(200) = NULL,
    @EQU_FacCd NVARCHAR(200) = NULL,
    @EQU_WcCd NVARCHAR(200) = NULL,
    @EQU_POP BIT = NULL,
    @EQU_SPC BIT = NULL,
    @EQU_UseRemote BIT = NULL,
    @EQU_ValueRemote INT = NULL,
    @EQU_NgCnt INT = NULL,
    @EQU_Memo NVARCHAR(200) = NULL,
    @EQU_IsDel NVARCHAR(200) = NULL,
    @EQU_Sort INT = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        IF ISNULL(@EQU_Idx, 0) = 0
            INSERT INTO dbo.XPCEQUIP (EQU_No, EQU_Name, EQU_Type, EQU_Grp1, EQU_Grp2, EQU_SetDT, EQU_OutDT, EQU_Maker, EQU_MakeDT, EQU_ChkDept, EQU_ChkEmp, EQU_FacCd, EQU_WcCd, EQU_POP, EQU_SPC, EQU_UseRemote, EQU_ValueRemote, EQU_NgCnt, EQU_Memo, EQU_IsDel, EQU_Sort)
            VALUES (@EQU_No, @EQU_Name, @EQU_Type, @EQU_Grp1, @EQU_Grp2, @EQU_SetDT, @EQU_OutDT, @EQU_Maker, @EQU_MakeDT, @EQU_ChkDept, @EQU_ChkEmp, @EQU_FacCd, @EQU_WcCd, @EQU_POP, @EQU_SPC, @EQU_UseRemote, @EQU_ValueRemote, @EQU_NgCnt, @EQU_Memo, @EQU_IsDel, @EQU_Sort);
        ELSE
            UPDATE dbo.XPCEQUIP SET EQU_No = @EQU_No, EQU_Name = @EQU_Name, EQU_Type = @EQU_Type, EQU_Grp1 = @EQU_Grp1, EQU_Grp2 = @EQU_Grp2, EQU_SetDT = @EQU_SetDT, EQU_OutDT = @EQU_OutDT, EQU_Maker = @EQU_Maker, EQU_MakeDT = @EQU_MakeDT, EQU_ChkDept = @EQU_ChkDept, EQU_ChkEmp = @EQU_ChkEmp, EQU_FacCd = @EQU_FacCd, EQU_WcCd = @EQU_WcCd, EQU_POP = @EQU_POP, EQU_SPC = @EQU_SPC, EQU_UseRemote = @EQU_UseRemote, EQU_ValueRemote = @EQU_ValueRemote, EQU_NgCnt = @EQU_NgCnt, EQU_Memo = @EQU_Memo, EQU_IsDel = @EQU_IsDel, EQU_Sort = @EQU_Sort
            WHERE EQU_Idx = @EQU_Idx;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCEQUIP_DEL
    @EQU_Idx INT = NULL,
    @EQU_No NVARCHAR(200) = NULL,
    @EQU_Name NVARCHAR(200) = NULL,
    @EQU_Type NVARCHAR(200) = NULL,
    @EQU_Grp1 NVARCHAR(200) = NULL,
    @EQU_Grp2 NVARCHAR(200) = NULL,
    @EQU_SetDT NVARCHAR(200) = NULL,
    @EQU_OutDT NVARCHAR(200) = NULL,
    @EQU_Maker NVARCHAR(200) = NULL,
    @EQU_MakeDT NVARCHAR(200) = NULL,
    @EQU_ChkDept NVARCHAR(200) = NULL,
    @EQU_ChkEmp NVARCHAR(200) = NULL,
    @EQU_FacCd NVARCHAR(200) = NULL,
    @EQU_WcCd NVARCHAR(200) = NULL,
    @EQU_POP BIT = NULL,
    @EQU_SPC BIT = NULL,
    @EQU_UseRemote BIT = NULL,
    @EQU_ValueRemote INT = NULL,
    @EQU_NgCnt INT = NULL,
    @EQU_Memo NVARCHAR(200) = NULL,
    @EQU_IsDel NVARCHAR(200) = NULL,
    @EQU_Sort INT = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        DELETE FROM dbo.XPCEQUIP WHERE (@EQU_Idx = 0 OR EQU_Idx = @EQU_Idx);
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCEQUIP_SET_UPDATE
    @EQU_Idx INT = NULL,
    @EQU_No NVARCHAR(200) = NULL,
    @EQU_Name NVARCHAR(200) = NULL,
    @EQU_Type NVARCHAR(200) = NULL,
    @EQU_Grp1 NVARCHAR(200) = NULL,
    @EQU_Grp2 NVARCHAR(200) = NULL,
    @EQU_SetDT NVARCHAR(200) = NULL,
    @EQU_OutDT NVARCHAR(200) = NULL,
    @EQU_Maker NVARCHAR(200) = NULL,
    @EQU_MakeDT NVARCHAR(200) = NULL,
    @EQU_ChkDept NVARCHAR(200) = NULL,
    @EQU_ChkEmp NVARCHAR(200) = NULL,
    @EQU_FacCd NVARCHAR(200) = NULL,
    @EQU_WcCd NVARCHAR(200) = NULL,
    @EQU_POP BIT = NULL,
    @EQU_SPC BIT = NULL,
    @EQU_UseRemote BIT = NULL,
    @EQU_ValueRemote INT = NULL,
    @EQU_NgCnt INT = NULL,
    @EQU_Memo NVARCHAR(200) = NULL,
    @EQU_IsDel NVARCHAR(200) = NULL,
    @EQU_Sort INT = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        UPDATE dbo.XPCEQUIP SET EQU_POP = @EQU_POP, EQU_SPC = @EQU_SPC, EQU_UseRemote = @EQU_UseRemote,
            EQU_ValueRemote = @EQU_ValueRemote, EQU_NgCnt = @EQU_NgCnt, EQU_Sort = @EQU_Sort
        WHERE EQU_No = @EQU_No;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCITEM_GET
    @ITM_Idx INT = NULL,
    @ITM_sName NVARCHAR(200) = NULL,
    @ITM_cCode NVARCHAR(200) = NULL,
    @ITM_sCode NVARCHAR(200) = NULL,
    @ITM_cItemType NVARCHAR(200) = NULL,
    @ITM_sItemType NVARCHAR(200) = NULL,
    @ITM_FacCd NVARCHAR(200) = NULL,
    @ITM_WcCd NVARCHAR(200) = NULL,
    @ITM_Memo NVARCHAR(200) = NULL,
    @ITM_Enabled NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        SELECT * FROM dbo.XPCITEM WHERE (ISNULL(@ITM_Idx, 0) = 0 OR ITM_Idx = @ITM_Idx) AND (@ITM_sName IS NULL OR @ITM_sName = '' OR ITM_sName = @ITM_sName) AND (@ITM_WcCd IS NULL OR @ITM_WcCd = '' OR ITM_WcCd = @ITM_WcCd)
        ORDER BY ITM_sName;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCMODEL_GET
    @No NVARCHAR(200) = NULL,
    @MDL_Idx INT = NULL,
    @MDL_Name NVARCHAR(200) = NULL,
    @MDL_Memo NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        SELECT * FROM dbo.XPCMODEL WHERE (ISNULL(@MDL_Idx, 0) = 0 OR MDL_Idx = @MDL_Idx) ORDER BY MDL_Idx;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCSPEC_GET
    @No NVARCHAR(200) = NULL,
    @SPC_Idx INT = NULL,
    @MDL_Idx INT = NULL,
    @MDL_Name NVARCHAR(200) = NULL,
    @ITM_Idx INT = NULL,
    @ITM_Name NVARCHAR(200) = NULL,
    @ITM_Number NVARCHAR(200) = NULL,
    @SPC_Name NVARCHAR(200) = NULL,
    @SPC_Number INT = NULL,
    @SPC_Standard REAL = NULL,
    @SPC_LCL REAL = NULL,
    @SPC_UCL REAL = NULL,
    @SPC_LSL REAL = NULL,
    @SPC_USL REAL = NULL,
    @SPC_Memo NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        SELECT s.*, m.MDL_Name, i.ITM_sName AS ITM_Name, i.ITM_sCode AS ITM_Number
        FROM dbo.XPCSPEC s
        LEFT JOIN dbo.XPCMODEL m ON m.MDL_Idx = s.MDL_Idx
        LEFT JOIN dbo.XPCITEM i ON i.ITM_Idx = s.ITM_Idx
        WHERE (ISNULL(@SPC_Idx, 0) = 0 OR s.SPC_Idx = @SPC_Idx) AND (ISNULL(@MDL_Idx, 0) = 0 OR s.MDL_Idx = @MDL_Idx)
            AND (ISNULL(@ITM_Idx, 0) = 0 OR s.ITM_Idx = @ITM_Idx)
        ORDER BY s.SPC_Number, s.SPC_Idx;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCIOT_GET
    @IOT_Idx INT = NULL,
    @IOT_Code NVARCHAR(200) = NULL,
    @IOT_Name NVARCHAR(200) = NULL,
    @IOT_Type NVARCHAR(200) = NULL,
    @IOT_IP NVARCHAR(200) = NULL,
    @IOT_Memo NVARCHAR(200) = NULL,
    @EQU_No NVARCHAR(200) = NULL,
    @EQU_SPC BIT = NULL,
    @EQU_Name NVARCHAR(200) = NULL,
    @EQU_WcCd NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        SELECT d.*, e.EQU_SPC, e.EQU_Name, e.EQU_WcCd FROM dbo.XPCIOT d LEFT JOIN dbo.XPCEQUIP e ON e.EQU_No = d.EQU_No
        WHERE (ISNULL(@IOT_Idx, 0) = 0 OR d.IOT_Idx = @IOT_Idx) AND (@IOT_Type IS NULL OR @IOT_Type = '' OR d.IOT_Type = @IOT_Type)
        ORDER BY d.IOT_Idx;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCIOT_SET
    @IOT_Idx INT = NULL,
    @IOT_Code NVARCHAR(200) = NULL,
    @IOT_Name NVARCHAR(200) = NULL,
    @IOT_Type NVARCHAR(200) = NULL,
    @IOT_IP NVARCHAR(200) = NULL,
    @IOT_Memo NVARCHAR(200) = NULL,
    @EQU_No NVARCHAR(200) = NULL,
    @EQU_SPC BIT = NULL,
    @EQU_Name NVARCHAR(200) = NULL,
    @EQU_WcCd NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        INSERT INTO dbo.XPCIOT (IOT_Code, IOT_Name, IOT_Type, IOT_IP, IOT_Memo, EQU_No)
        VALUES (@IOT_Code, @IOT_Name, @IOT_Type, @IOT_IP, @IOT_Memo, @EQU_No);
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCIOT_DEL
    @IOT_Idx INT = NULL,
    @IOT_Code NVARCHAR(200) = NULL,
    @IOT_Name NVARCHAR(200) = NULL,
    @IOT_Type NVARCHAR(200) = NULL,
    @IOT_IP NVARCHAR(200) = NULL,
    @IOT_Memo NVARCHAR(200) = NULL,
    @EQU_No NVARCHAR(200) = NULL,
    @EQU_SPC BIT = NULL,
    @EQU_Name NVARCHAR(200) = NULL,
    @EQU_WcCd NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        DELETE FROM dbo.XPCIOT WHERE (@IOT_Idx = 0 OR IOT_Idx = @IOT_Idx);
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCCODE_GET
    @COM_Idx INT = NULL,
    @COM_Category NVARCHAR(200) = NULL,
    @COM_CategoryName NVARCHAR(200) = NULL,
    @COM_Code NVARCHAR(200) = NULL,
    @COM_CodeName NVARCHAR(200) = NULL,
    @COM_iSeq INT = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        SELECT * FROM dbo.XPCCODE WHERE (@COM_Category IS NULL OR @COM_Category = '' OR COM_Category = @COM_Category) ORDER BY COM_Category, COM_iSeq;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCCODE_SET
    @COM_Idx INT = NULL,
    @COM_Category NVARCHAR(200) = NULL,
    @COM_CategoryName NVARCHAR(200) = NULL,
    @COM_Code NVARCHAR(200) = NULL,
    @COM_CodeName NVARCHAR(200) = NULL,
    @COM_iSeq INT = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        IF ISNULL(@COM_Idx, 0) = 0
            INSERT INTO dbo.XPCCODE (COM_Category, COM_CategoryName, COM_Code, COM_CodeName, COM_iSeq)
            VALUES (@COM_Category, @COM_CategoryName, @COM_Code, @COM_CodeName, @COM_iSeq);
        ELSE
            UPDATE dbo.XPCCODE SET COM_Category = @COM_Category, COM_CategoryName = @COM_CategoryName, COM_Code = @COM_Code, COM_CodeName = @COM_CodeName, COM_iSeq = @COM_iSeq
            WHERE COM_Idx = @COM_Idx;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCCODE_DEL
    @COM_Idx INT = NULL,
    @COM_Category NVARCHAR(200) = NULL,
    @COM_CategoryName NVARCHAR(200) = NULL,
    @COM_Code NVARCHAR(200) = NULL,
    @COM_CodeName NVARCHAR(200) = NULL,
    @COM_iSeq INT = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        DELETE FROM dbo.XPCCODE WHERE (@COM_Idx = 0 OR COM_Idx = @COM_Idx);
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCUNOPER_GET
    @UOP_SeqCd INT = NULL,
    @UOP_WoNo NVARCHAR(200) = NULL,
    @UOP_StopCd NVARCHAR(200) = NULL,
    @UOP_StopCdName NVARCHAR(200) = NULL,
    @UOP_StopNo NVARCHAR(200) = NULL,
    @UOP_StartDt NVARCHAR(200) = NULL,
    @UOP_EndDt NVARCHAR(200) = NULL,
    @UOP_StopMin INT = NULL,
    @UOP_PwNo NVARCHAR(200) = NULL,
    @UOP_FacCd NVARCHAR(200) = NULL,
    @UOP_WcCd NVARCHAR(200) = NULL,
    @UOP_StopDt NVARCHAR(200) = NULL,
    @UOP_DnBc NVARCHAR(200) = NULL,
    @UOP_FaNo NVARCHAR(200) = NULL,
    @UOP_RegID NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        SELECT * FROM dbo.XPCUNOPER WHERE (@UOP_WoNo IS NULL OR @UOP_WoNo = '' OR UOP_WoNo = @UOP_WoNo) AND (@UOP_PwNo IS NULL OR @UOP_PwNo = '' OR UOP_PwNo = @UOP_PwNo) ORDER BY UOP_SeqCd;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCUNOPER_SET
    @UOP_SeqCd INT = NULL,
    @UOP_WoNo NVARCHAR(200) = NULL,
    @UOP_StopCd NVARCHAR(200) = NULL,
    @UOP_StopCdName NVARCHAR(200) = NULL,
    @UOP_StopNo NVARCHAR(200) = NULL,
    @UOP_StartDt NVARCHAR(200) = NULL,
    @UOP_EndDt NVARCHAR(200) = NULL,
    @UOP_StopMin INT = NULL,
    @UOP_PwNo NVARCHAR(200) = NULL,
    @UOP_FacCd NVARCHAR(200) = NULL,
    @UOP_WcCd NVARCHAR(200) = NULL,
    @UOP_StopDt NVARCHAR(200) = NULL,
    @UOP_DnBc NVARCHAR(200) = NULL,
    @UOP_FaNo NVARCHAR(200) = NULL,
    @UOP_RegID NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        INSERT INTO dbo.XPCUNOPER (UOP_WoNo, UOP_StopCd, UOP_StopCdName, UOP_StopNo, UOP_StartDt, UOP_EndDt, UOP_StopMin, UOP_PwNo, UOP_FacCd, UOP_WcCd, UOP_StopDt, UOP_DnBc, UOP_FaNo, UOP_RegID)
        VALUES (@UOP_WoNo, @UOP_StopCd, @UOP_StopCdName, @UOP_StopNo, @UOP_StartDt, @UOP_EndDt, @UOP_StopMin, @UOP_PwNo, @UOP_FacCd, @UOP_WcCd, @UOP_StopDt, @UOP_DnBc, @UOP_FaNo, @UOP_RegID);
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCUNOPER_DEL
    @UOP_SeqCd INT = NULL,
    @UOP_WoNo NVARCHAR(200) = NULL,
    @UOP_StopCd NVARCHAR(200) = NULL,
    @UOP_StopCdName NVARCHAR(200) = NULL,
    @UOP_StopNo NVARCHAR(200) = NULL,
    @UOP_StartDt NVARCHAR(200) = NULL,
    @UOP_EndDt NVARCHAR(200) = NULL,
    @UOP_StopMin INT = NULL,
    @UOP_PwNo NVARCHAR(200) = NULL,
    @UOP_FacCd NVARCHAR(200) = NULL,
    @UOP_WcCd NVARCHAR(200) = NULL,
    @UOP_StopDt NVARCHAR(200) = NULL,
    @UOP_DnBc NVARCHAR(200) = NULL,
    @UOP_FaNo NVARCHAR(200) = NULL,
    @UOP_RegID NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        DELETE FROM dbo.XPCUNOPER WHERE UOP_WoNo = @UOP_WoNo AND (@UOP_PwNo IS NULL OR @UOP_PwNo = '' OR UOP_PwNo = @UOP_PwNo);
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCUNOPER_SET_RESULT
    @UOP_SeqCd INT = NULL,
    @UOP_WoNo NVARCHAR(200) = NULL,
    @UOP_StopCd NVARCHAR(200) = NULL,
    @UOP_StopCdName NVARCHAR(200) = NULL,
    @UOP_StopNo NVARCHAR(200) = NULL,
    @UOP_StartDt NVARCHAR(200) = NULL,
    @UOP_EndDt NVARCHAR(200) = NULL,
    @UOP_StopMin INT = NULL,
    @UOP_PwNo NVARCHAR(200) = NULL,
    @UOP_FacCd NVARCHAR(200) = NULL,
    @UOP_WcCd NVARCHAR(200) = NULL,
    @UOP_StopDt NVARCHAR(200) = NULL,
    @UOP_DnBc NVARCHAR(200) = NULL,
    @UOP_FaNo NVARCHAR(200) = NULL,
    @UOP_RegID NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        UPDATE dbo.XPCUNOPER SET UOP_StopNo = @UOP_StopNo
        WHERE UOP_SeqCd = @UOP_SeqCd AND UOP_PwNo = @UOP_PwNo AND UOP_StopCd = @UOP_StopCd;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCDATA_GET
    @DAT_IP NVARCHAR(200) = NULL,
    @IOT_Code NVARCHAR(200) = NULL,
    @count INT = NULL,
    @DAT_StartDT DATETIME = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        SELECT @DAT_IP AS DAT_IP, @IOT_Code AS IOT_Code, @DAT_StartDT AS DAT_StartDT, COUNT(d.DAT_Idx) AS [count]
        FROM dbo.XPCDATA d
        WHERE d.DAT_StartDT >= @DAT_StartDT
            AND ((@DAT_IP <> '' AND d.DAT_IP = @DAT_IP)
                OR d.DAT_IP IN (SELECT i.IOT_IP FROM dbo.XPCIOT i LEFT JOIN dbo.XPCEQUIP e ON e.EQU_No = i.EQU_No
                                WHERE i.IOT_Code = @IOT_Code OR i.EQU_No = @IOT_Code OR e.EQU_WcCd = @IOT_Code))
        HAVING COUNT(d.DAT_Idx) > 0;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCDATA_TC_CHART_GET
    @No NVARCHAR(200) = NULL,
    @EQU_Idx INT = NULL,
    @MDL_Idx INT = NULL,
    @ITM_Idx INT = NULL,
    @SPC_Idx INT = NULL,
    @SPC_Type INT = NULL,
    @SPC_Standard FLOAT = NULL,
    @SPC_LCL FLOAT = NULL,
    @SPC_UCL FLOAT = NULL,
    @SPC_LSL FLOAT = NULL,
    @SPC_USL FLOAT = NULL,
    @DAT_Value1 FLOAT = NULL,
    @DAT_NGOK1 NVARCHAR(10) = NULL,
    @DAT_Value2 FLOAT = NULL,
    @DAT_NGOK2 NVARCHAR(10) = NULL,
    @Start_DateTime DATETIME = NULL,
    @End_DateTime DATETIME = NULL,
    @DAT_CreateDT DATETIME = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        -- The period runs from the start day to the end of the end day.
        SELECT d.EQU_Idx, d.MDL_Idx, d.ITM_Idx, d.SPC_Idx, s.SPC_Standard, s.SPC_LCL, s.SPC_UCL, s.SPC_LSL, s.SPC_USL,
            d.DAT_Value1, d.DAT_NGOK1, d.DAT_Value2, d.DAT_NGOK2, d.DAT_CreateDT
        FROM dbo.XPCDATA_TC d
        JOIN dbo.XPCSPEC s ON s.SPC_Idx = d.SPC_Idx
        WHERE (ISNULL(@EQU_Idx, 0) = 0 OR d.EQU_Idx = @EQU_Idx) AND (ISNULL(@MDL_Idx, 0) = 0 OR d.MDL_Idx = @MDL_Idx)
            AND (ISNULL(@ITM_Idx, 0) = 0 OR d.ITM_Idx = @ITM_Idx) AND (ISNULL(@SPC_Idx, 0) = 0 OR d.SPC_Idx = @SPC_Idx)
            AND (@Start_DateTime IS NULL OR d.DAT_CreateDT >= CAST(@Start_DateTime AS DATE))
            AND (@End_DateTime IS NULL OR d.DAT_CreateDT < DATEADD(DAY, 1, CAST(@End_DateTime AS DATE)))
        ORDER BY d.DAT_CreateDT, d.DAT_Idx;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCFACTORY_GET
    @FAC_Idx INT = NULL,
    @FAC_Cd NVARCHAR(200) = NULL,
    @FAC_Name NVARCHAR(200) = NULL,
    @FAC_BsCd NVARCHAR(200) = NULL,
    @FAC_CoCd NVARCHAR(200) = NULL,
    @FAC_Cid NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        SELECT * FROM dbo.XPCFACTORY WHERE (ISNULL(@FAC_Idx, 0) = 0 OR FAC_Idx = @FAC_Idx) ORDER BY FAC_Cd;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCFACTORY_SET
    @FAC_Idx INT = NULL,
    @FAC_Cd NVARCHAR(200) = NULL,
    @FAC_Name NVARCHAR(200) = NULL,
    @FAC_BsCd NVARCHAR(200) = NULL,
    @FAC_CoCd NVARCHAR(200) = NULL,
    @FAC_Cid NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        IF ISNULL(@FAC_Idx, 0) = 0
            INSERT INTO dbo.XPCFACTORY (FAC_Cd, FAC_Name, FAC_BsCd, FAC_CoCd, FAC_Cid)
            VALUES (@FAC_Cd, @FAC_Name, @FAC_BsCd, @FAC_CoCd, @FAC_Cid);
        ELSE
            UPDATE dbo.XPCFACTORY SET FAC_Cd = @FAC_Cd, FAC_Name = @FAC_Name, FAC_BsCd = @FAC_BsCd, FAC_CoCd = @FAC_CoCd, FAC_Cid = @FAC_Cid
            WHERE FAC_Idx = @FAC_Idx;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCFACTORY_DEL
    @FAC_Idx INT = NULL,
    @FAC_Cd NVARCHAR(200) = NULL,
    @FAC_Name NVARCHAR(200) = NULL,
    @FAC_BsCd NVARCHAR(200) = NULL,
    @FAC_CoCd NVARCHAR(200) = NULL,
    @FAC_Cid NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        DELETE FROM dbo.XPCFACTORY WHERE (@FAC_Idx = 0 OR FAC_Idx = @FAC_Idx);
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCBAD_GET
    @XBD_WoNo NVARCHAR(200) = NULL,
    @XBD_Date NVARCHAR(200) = NULL,
    @XBD_Type NVARCHAR(200) = NULL,
    @XBD_Bc NVARCHAR(200) = NULL,
    @XBD_Name NVARCHAR(200) = NULL,
    @XBD_Qty INT = NULL,
    @XBD_BadNo NVARCHAR(200) = NULL,
    @XBD_PwNo NVARCHAR(200) = NULL,
    @XBD_FacCd NVARCHAR(200) = NULL,
    @XBD_WcCd NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        SELECT * FROM dbo.XPCBAD WHERE (@XBD_WoNo IS NULL OR @XBD_WoNo = '' OR XBD_WoNo = @XBD_WoNo) AND (@XBD_PwNo IS NULL OR @XBD_PwNo = '' OR XBD_PwNo = @XBD_PwNo) ORDER BY XBD_Idx;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCBAD_SET
    @XBD_WoNo NVARCHAR(200) = NULL,
    @XBD_Date NVARCHAR(200) = NULL,
    @XBD_Type NVARCHAR(200) = NULL,
    @XBD_Bc NVARCHAR(200) = NULL,
    @XBD_Name NVARCHAR(200) = NULL,
    @XBD_Qty INT = NULL,
    @XBD_BadNo NVARCHAR(200) = NULL,
    @XBD_PwNo NVARCHAR(200) = NULL,
    @XBD_FacCd NVARCHAR(200) = NULL,
    @XBD_WcCd NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        INSERT INTO dbo.XPCBAD (XBD_WoNo, XBD_Date, XBD_Type, XBD_Bc, XBD_Name, XBD_Qty, XBD_BadNo, XBD_PwNo, XBD_FacCd, XBD_WcCd)
        VALUES (@XBD_WoNo, @XBD_Date, @XBD_Type, @XBD_Bc, @XBD_Name, @XBD_Qty, @XBD_BadNo, @XBD_PwNo, @XBD_FacCd, @XBD_WcCd);
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCBAD_DEL
    @XBD_WoNo NVARCHAR(200) = NULL,
    @XBD_Date NVARCHAR(200) = NULL,
    @XBD_Type NVARCHAR(200) = NULL,
    @XBD_Bc NVARCHAR(200) = NULL,
    @XBD_Name NVARCHAR(200) = NULL,
    @XBD_Qty INT = NULL,
    @XBD_BadNo NVARCHAR(200) = NULL,
    @XBD_PwNo NVARCHAR(200) = NULL,
    @XBD_FacCd NVARCHAR(200) = NULL,
    @XBD_WcCd NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        DELETE FROM dbo.XPCBAD WHERE XBD_WoNo = @XBD_WoNo AND (@XBD_PwNo IS NULL OR @XBD_PwNo = '' OR XBD_PwNo = @XBD_PwNo);
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCBAD_SET_RESULT
    @XBD_WoNo NVARCHAR(200) = NULL,
    @XBD_Date NVARCHAR(200) = NULL,
    @XBD_Type NVARCHAR(200) = NULL,
    @XBD_Bc NVARCHAR(200) = NULL,
    @XBD_Name NVARCHAR(200) = NULL,
    @XBD_Qty INT = NULL,
    @XBD_BadNo NVARCHAR(200) = NULL,
    @XBD_PwNo NVARCHAR(200) = NULL,
    @XBD_FacCd NVARCHAR(200) = NULL,
    @XBD_WcCd NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        UPDATE dbo.XPCBAD SET XBD_BadNo = @XBD_BadNo
        WHERE XBD_WoNo = @XBD_WoNo AND XBD_Bc = @XBD_Bc AND XBD_PwNo = @XBD_PwNo;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCEMP_GET
    @XEP_Cd NVARCHAR(200) = NULL,
    @XEP_Name NVARCHAR(200) = NULL,
    @XEP_DeptCd NVARCHAR(200) = NULL,
    @XEP_DeptName NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        SELECT * FROM dbo.XPCEMPLOYEE WHERE (@XEP_Cd IS NULL OR @XEP_Cd = '' OR XEP_Cd = @XEP_Cd) ORDER BY XEP_Name;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCEMP_SET
    @XEP_Cd NVARCHAR(200) = NULL,
    @XEP_Name NVARCHAR(200) = NULL,
    @XEP_DeptCd NVARCHAR(200) = NULL,
    @XEP_DeptName NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        INSERT INTO dbo.XPCEMPLOYEE (XEP_Cd, XEP_Name, XEP_DeptCd, XEP_DeptName)
        VALUES (@XEP_Cd, @XEP_Name, @XEP_DeptCd, @XEP_DeptName);
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCEMP_DEL
    @XEP_Cd NVARCHAR(200) = NULL,
    @XEP_Name NVARCHAR(200) = NULL,
    @XEP_DeptCd NVARCHAR(200) = NULL,
    @XEP_DeptName NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        DELETE FROM dbo.XPCEMPLOYEE WHERE (@XEP_Cd IS NULL OR @XEP_Cd = '' OR XEP_Cd = @XEP_Cd);
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCSYS_GET
    @SYS_Cd NVARCHAR(200) = NULL,
    @SYS_Name NVARCHAR(200) = NULL,
    @SYS_Pwd NVARCHAR(200) = NULL,
    @SYS_CoCd NVARCHAR(200) = NULL,
    @SYS_FacCd NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        SELECT * FROM dbo.XPCSYSTEMUSER WHERE (@SYS_Name IS NULL OR @SYS_Name = '' OR SYS_Name = @SYS_Name) AND (@SYS_Cd IS NULL OR @SYS_Cd = '' OR SYS_Cd = @SYS_Cd);
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCSYS_SET
    @SYS_Cd NVARCHAR(200) = NULL,
    @SYS_Name NVARCHAR(200) = NULL,
    @SYS_Pwd NVARCHAR(200) = NULL,
    @SYS_CoCd NVARCHAR(200) = NULL,
    @SYS_FacCd NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        INSERT INTO dbo.XPCSYSTEMUSER (SYS_Cd, SYS_Name, SYS_Pwd, SYS_CoCd, SYS_FacCd)
        VALUES (@SYS_Cd, @SYS_Name, @SYS_Pwd, @SYS_CoCd, @SYS_FacCd);
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCSYS_DEL
    @SYS_Cd NVARCHAR(200) = NULL,
    @SYS_Name NVARCHAR(200) = NULL,
    @SYS_Pwd NVARCHAR(200) = NULL,
    @SYS_CoCd NVARCHAR(200) = NULL,
    @SYS_FacCd NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        DELETE FROM dbo.XPCSYSTEMUSER WHERE (@SYS_Cd IS NULL OR @SYS_Cd = '' OR SYS_Cd = @SYS_Cd);
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCNONWORK_GET
    @XNW_CD NVARCHAR(200) = NULL,
    @XNW_NM NVARCHAR(200) = NULL,
    @XNW_GRPCD NVARCHAR(200) = NULL,
    @XNW_CID NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        SELECT * FROM dbo.XPCNONWORK WHERE (@XNW_CD IS NULL OR @XNW_CD = '' OR XNW_CD = @XNW_CD) ORDER BY XNW_CD;
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCNONWORK_SET
    @XNW_CD NVARCHAR(200) = NULL,
    @XNW_NM NVARCHAR(200) = NULL,
    @XNW_GRPCD NVARCHAR(200) = NULL,
    @XNW_CID NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        INSERT INTO dbo.XPCNONWORK (XNW_CD, XNW_NM, XNW_GRPCD, XNW_CID)
        VALUES (@XNW_CD, @XNW_NM, @XNW_GRPCD, @XNW_CID);
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
CREATE PROCEDURE dbo.XPCNONWORK_DEL
    @XNW_CD NVARCHAR(200) = NULL,
    @XNW_NM NVARCHAR(200) = NULL,
    @XNW_GRPCD NVARCHAR(200) = NULL,
    @XNW_CID NVARCHAR(200) = NULL,
    @TotalQuery INT = NULL OUTPUT,
    @sVal VARCHAR(200) = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SET @sVal = '';
    BEGIN TRY
        DELETE FROM dbo.XPCNONWORK WHERE (@XNW_CD IS NULL OR @XNW_CD = '' OR XNW_CD = @XNW_CD);
        SET @TotalQuery = @@ROWCOUNT;
    END TRY
    BEGIN CATCH
        SET @sVal = ERROR_MESSAGE();
        SET @TotalQuery = 0;
    END CATCH
END
GO
