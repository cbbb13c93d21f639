/*
 * Checks DBMsSQL without a database server. setProcParam turns an entity into SqlParameter
 * objects. The first fact pins the order, values and two trailing output parameters it gives for
 * one bad-record entity. The theory runs each procedure and entity pair from Calls through
 * setProcParam and requires every resulting name to be declared in that procedure's header in
 * src/Database/TMPOP_SOLMERIO.sql. The connection string fact changes the static _mConString and
 * always puts it back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SOLMERIO.Entities;
using SOLMERIO.LIB;
using Xunit;

namespace SOLMERIO.Tests
{
    public class DBMsSQLTests
    {
        [Fact]
        public void ProcedureParametersLeaveOutNullsAndEndWithTheOutputs()
        {
            // As FromMs.SetBadResult builds it and XProc.SetProc passes it, with an empty Common.
            XPCBAD bad = new XPCBAD { XBD_WoNo = "WO1", XBD_Bc = "B01", XBD_BadNo = "202612240001", XBD_PwNo = "P1" };
            // With an empty Common exactly seven parameters are expected, so XBD_Date, XBD_Name
            // and the other XPCBAD properties left null here are left out.
            List<SqlParameter> list = DBMsSQL.setProcParam(bad, new Common());

            Assert.Equal(new[] { "@XBD_WoNo", "@XBD_Bc", "@XBD_Qty", "@XBD_BadNo", "@XBD_PwNo", "@TotalQuery", "@sVal" },
                list.Select(p => p.ParameterName));
            Assert.Equal("B01", list[1].Value);
            // XBD_Qty is never set above, yet it is expected as the int 0: a value-typed property
            // is not null, so its default is passed.
            Assert.Equal(0, list[2].Value);
            // @TotalQuery and @sVal follow every entity parameter as outputs the procedure writes:
            // an Int and a value of size 200.
            Assert.Equal(ParameterDirection.Output, list[5].Direction);
            Assert.Equal(SqlDbType.Int, list[5].SqlDbType);
            Assert.Equal(ParameterDirection.Output, list[6].Direction);
            Assert.Equal(200, list[6].Size);
        }

        [Fact]
        public void ConnectionStringIsKeptWhenEveryPartIsEmpty()
        {
            // Saved first so the finally block can restore the shared static field even when an
            // assert fails.
            string before = DBMsSQL._mConString;
            try
            {
                // With all five parts empty the call must leave the current string untouched.
                DBMsSQL.setConString("", "", "", "", "");
                Assert.Equal(before, DBMsSQL._mConString);
                // As the expected text shows, the second part becomes User ID and the third
                // Initial Catalog, and the fourth and fifth join as host,port in Data Source, the
                // SQL Server form for a port.
                DBMsSQL.setConString("pw", "pop", "TMPOP_SOLMERIO", "localhost", "1433");
                Assert.Contains("User ID=pop;Initial Catalog=TMPOP_SOLMERIO;Data Source=localhost,1433", DBMsSQL._mConString);
            }
            finally { DBMsSQL._mConString = before; }
        }

        /// <summary>An XPCIOT (internal to the program) with the named texts set.</summary>
        static object Iot(params string[] texts)
        {
            // XPCIOT is internal, so it is found by name, and nonPublic true lets Activator use a
            // non-public parameterless constructor.
            object iot = Activator.CreateInstance(typeof(XPCBAD).Assembly.GetType("SOLMERIO.Entities.XPCIOT"), true);
            // A text set to "" instead of null makes setProcParam pass that property, so the
            // theory checks its name as well.
            foreach (string name in texts) iot.GetType().GetProperty(name).SetValue(iot, "");
            return iot;
        }

        /// <summary>Each procedure the code calls, with the entity its callers pass.</summary>
        public static IEnumerable<object[]> Calls()
        {
            // Properties that a caller fills are given "" so they become parameters. XPCEQUIP_GET
            // appears twice, with an XPCEQUIP and with an empty XPCIOT, and the chart entry passes
            // ints and DateTimes.
            object[][] calls =
            {
                new object[] { eSP.XPCUSER_GET, new XPCUSER() }, new object[] { eSP.XPCUSER_SET, new XPCUSER { No = "1", USR_Name = "a", USR_ID = "a", USR_PWD = "p", USR_Contact = "", USR_Address = "", USR_Memo = "" } },
                new object[] { eSP.XPCUSER_DEL, new XPCUSER() }, new object[] { eSP.XPCLINE_GET, new XPCLINE { LIN_Cd = "EJT" } },
                new object[] { eSP.XPCLINE_SET, new XPCLINE { LIN_Cd = "", LIN_Name = "", LIN_FacCd = "", LIN_PrcCd = "" } }, new object[] { eSP.XPCLINE_DEL, new XPCLINE() },
                new object[] { eSP.XPCPROCESS_GET, new XPCPROCESS() }, new object[] { eSP.XPCEQUIP_GET, new XPCEQUIP { EQU_WcCd = "EJT01" } },
                new object[] { eSP.XPCEQUIP_GET, Iot() }, new object[] { eSP.XPCEQUIP_SET, new XPCEQUIP { EQU_No = "", EQU_Name = "", EQU_Type = "", EQU_Grp1 = "", EQU_Grp2 = "", EQU_SetDT = "", EQU_OutDT = "", EQU_Maker = "", EQU_MakeDT = "", EQU_ChkDept = "", EQU_ChkEmp = "", EQU_FacCd = "", EQU_WcCd = "" } },
                new object[] { eSP.XPCEQUIP_DEL, new XPCEQUIP() }, new object[] { eSP.XPCEQUIP_SET_UPDATE, new XPCEQUIP { EQU_No = "M01" } },
                new object[] { eSP.XPCITEM_GET, new XPCITEM { ITM_sName = "" } }, new object[] { eSP.XPCMODEL_GET, new XPCMODEL() },
                new object[] { eSP.XPCSPEC_GET, new XPCSPEC() }, new object[] { eSP.XPCIOT_GET, Iot("IOT_Type") },
                new object[] { eSP.XPCIOT_SET, Iot("IOT_Code", "IOT_Name", "IOT_Type", "IOT_IP", "IOT_Memo", "EQU_No", "EQU_Name", "EQU_WcCd") },
                new object[] { eSP.XPCIOT_DEL, Iot() }, new object[] { eSP.XPCCODE_GET, new XPCCODE { COM_Category = "cBadCode" } },
                new object[] { eSP.XPCCODE_SET, new XPCCODE { COM_Category = "", COM_CategoryName = "", COM_Code = "", COM_CodeName = "" } }, new object[] { eSP.XPCCODE_DEL, new XPCCODE() },
                new object[] { eSP.XPCUNOPER_GET, new XPCUNOPER { UOP_WoNo = "", UOP_PwNo = "" } },
                new object[] { eSP.XPCUNOPER_SET, new XPCUNOPER { UOP_WoNo = "", UOP_StopCd = "", UOP_StopCdName = "", UOP_StartDt = "", UOP_EndDt = "", UOP_PwNo = "", UOP_FacCd = "", UOP_WcCd = "", UOP_StopDt = "", UOP_DnBc = "", UOP_FaNo = "", UOP_RegID = "" } },
                new object[] { eSP.XPCUNOPER_DEL, new XPCUNOPER { UOP_WoNo = "", UOP_PwNo = "" } }, new object[] { eSP.XPCUNOPER_SET_RESULT, new XPCUNOPER { UOP_StopNo = "", UOP_PwNo = "", UOP_StopCd = "" } },
                new object[] { eSP.XPCDATA_GET, new XPCCOUNT { DAT_IP = "", IOT_Code = "EJT01" } }, new object[] { eSP.XPCFACTORY_GET, new XPCFACTORY() },
                new object[] { eSP.XPCFACTORY_SET, new XPCFACTORY { FAC_Cd = "", FAC_Name = "", FAC_BsCd = "", FAC_CoCd = "", FAC_Cid = "" } }, new object[] { eSP.XPCFACTORY_DEL, new XPCFACTORY() },
                new object[] { eSP.XPCBAD_GET, new XPCBAD { XBD_WoNo = "", XBD_PwNo = "" } },
                new object[] { eSP.XPCBAD_SET, new XPCBAD { XBD_WoNo = "", XBD_Date = "", XBD_Name = "", XBD_Bc = "", XBD_FacCd = "", XBD_WcCd = "", XBD_PwNo = "" } },
                new object[] { eSP.XPCBAD_DEL, new XPCBAD { XBD_WoNo = "", XBD_PwNo = "" } }, new object[] { eSP.XPCBAD_SET_RESULT, new XPCBAD { XBD_WoNo = "", XBD_Bc = "", XBD_BadNo = "", XBD_PwNo = "" } },
                new object[] { eSP.XPCEMP_GET, new XPCEMPLOYEE() }, new object[] { eSP.XPCEMP_SET, new XPCEMPLOYEE { XEP_Cd = "", XEP_Name = "", XEP_DeptCd = "", XEP_DeptName = "" } },
                new object[] { eSP.XPCEMP_DEL, new XPCEMPLOYEE() }, new object[] { eSP.XPCSYS_GET, new XPCSYSTEMUSER { SYS_Name = "admin" } },
                new object[] { eSP.XPCSYS_SET, new XPCSYSTEMUSER { SYS_Cd = "", SYS_Name = "", SYS_Pwd = "", SYS_CoCd = "", SYS_FacCd = "" } }, new object[] { eSP.XPCSYS_DEL, new XPCSYSTEMUSER() },
                new object[] { eSP.XPCNONWORK_GET, new XPCNONWORK { XNW_CD = "" } }, new object[] { eSP.XPCNONWORK_SET, new XPCNONWORK { XNW_CD = "", XNW_NM = "", XNW_GRPCD = "", XNW_CID = "" } },
                new object[] { eSP.XPCNONWORK_DEL, new XPCNONWORK() },
                new object[] { eSP.XPCDATA_TC_CHART_GET, new XPCDATA_CHART { MDL_Idx = 1, ITM_Idx = 2, SPC_Idx = 3, Start_DateTime = DateTime.Today, End_DateTime = DateTime.Today } },
            };
            return calls;
        }

        [Theory]
        [MemberData(nameof(Calls))]
        public void PopProcedureTakesTheParametersItsCallersPass(eSP procedure, object model)
        {
            // Walks up from the test output folder until the script is found; past the drive root
            // GetDirectoryName gives null and Path.Combine throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "src", "Database", "TMPOP_SOLMERIO.sql"))) dir = Path.GetDirectoryName(dir);
            string sql = File.ReadAllText(Path.Combine(dir, "src", "Database", "TMPOP_SOLMERIO.sql"));

            // The name must be followed by a line break, so XPCEQUIP_SET does not match the header
            // of XPCEQUIP_SET_UPDATE. The lazy Singleline group ends at the first line that is
            // just AS, so it holds only the parameter list.
            Match body = Regex.Match(sql, @"CREATE PROCEDURE dbo\." + procedure + @"\r?\n(.*?)\r?\nAS\r?\n", RegexOptions.Singleline);
            Assert.True(body.Success, procedure + " is not created");
            // Any @word in the header counts as declared, including one that appears only in a
            // default or a comment.
            HashSet<string> declared = new HashSet<string>(Regex.Matches(body.Groups[1].Value, @"@\w+").Cast<Match>().Select(m => m.Value));
            // Only one direction is checked: a declared parameter that no caller passes is not
            // required.
            foreach (SqlParameter param in DBMsSQL.setProcParam(model, new Common()))
            {
                Assert.Contains(param.ParameterName, declared);
            }
        }
    }
}
