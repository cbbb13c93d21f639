/*
 * Exercises FMyTMs against the MES tables in the local MariaDB, which MesDatabase reloads and
 * seeds before every test, so each fact starts from the three seeded work orders of factory H10.
 * The facts follow a work order through listing, start, cancel and completion. They also record a
 * result with bad and stop rows and read the monitoring and chart queries. Finally they run the
 * private daily-copy queries and check result numbering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SOLMERIO.Entities;
using SOLMERIO.LIB;
using Xunit;

namespace SOLMERIO.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run at the same time, and the classes in MES rebuild the
    /// same database and change DBMySQL's static connection string.
    /// </summary>
    [Collection("MES")]
    public class FMyTMsTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every fact gets a fresh FMyTMs and its own
        /// yyyyMMdd prefix for numbers made today.
        /// </summary>
        readonly FMyTMs mes = new FMyTMs();
        readonly string today = DateTime.Now.ToString("yyyyMMdd");

        public FMyTMsTests()
        {
            MesDatabase.Reset();
            MesDatabase.Seed();
        }

        [Fact]
        public void WorkOrderListForLineAndShift()
        {
            // A second facility on the line does not list its orders twice.
            MesDatabase.Execute("INSERT INTO facility_management (fa_no, fa_nm, fac_cd, wc_cd) VALUES ('M03','Press 3','H10','EJT01')");
            List<XMESWORKORDER> orders = mes.GetWorkOrder("H10", "EJT01", "D");

            // WO2 is another line and shift, WO3 is completed (300).
            XMESWORKORDER order = Assert.Single(orders);
            Assert.Equal("WO1", order.wo_no);
            // These are the names seeded for state 100, work center EJT01 and item I1; sPwNo stays
            // null while WO1 has no PPC100 row.
            Assert.Equal("대기", order.sName);
            Assert.Equal("사출", order.sWorkCenter);
            Assert.Equal("P-100", order.sItmCode);
            Assert.Null(order.sPwNo);
            // An empty line and shift list every open order of the factory; another factory none.
            Assert.Equal(2, mes.GetWorkOrder("H10", "", "").Count);
            Assert.Empty(mes.GetWorkOrder("H20", "", ""));
        }

        [Fact]
        public void StartCancelAndCompleteAWorkOrder()
        {
            string pwNo = MesDatabase.Start(mes, "WO1");
            // The first result number of the day is the date followed by five digits.
            Assert.Equal(today + "00001", pwNo);
            XMESWORKORDER started = mes.GetWorkOrder("H10", "EJT01", "D").Single();
            Assert.Equal("생산중", started.sName);
            Assert.Equal(pwNo, started.sPwNo);
            Assert.Equal("200", mes.GetAlreadyWork("WO1"));
            // An order with an open result row is not started again.
            Assert.False(mes.SetWorkStart("WO1"));

            // Cancelling puts the state back to 100 and leaves no result row under that number.
            Assert.True(mes.SetWorkCancel("WO1", pwNo));
            Assert.Equal("100", mes.GetAlreadyWork("WO1"));
            Assert.Empty(mes.GetProductResult(pwNo));

            pwNo = MesDatabase.Start(mes, "WO1");
            // SetEndWork closes the result row, so the listing shows no open number; after
            // SetWorkComplete sets 300, the order drops out of the list.
            mes.SetEndWork(pwNo);
            Assert.Null(mes.GetWorkOrder("H10", "EJT01", "D").Single().sPwNo);
            Assert.True(mes.SetWorkComplete("WO1", "300"));
            Assert.Equal("300", mes.GetAlreadyWork("WO1"));
            Assert.Empty(mes.GetWorkOrder("H10", "EJT01", "D"));
        }

        [Fact]
        public void ProductResultWithBadAndStopRecords()
        {
            string pwNo = MesDatabase.Start(mes, "WO1");
            XMESPRODUCTRESULT result = new XMESPRODUCTRESULT
            {
                p_pw_no = pwNo, p_pw_grp_no = "", p_wrk_dt = DateTime.Now.ToString("yyyy-MM-dd"), p_wo_no = "WO1",
                p_itm_id = "I1", p_ok_qty = "40", p_bad_qty = "5", p_worker_id = "E01", p_worker_cnt = 2,
                rl_wc_cd = "EJT01", p_reg_id = "admin"
            };

            MesDatabase.CallProcedure("spPPC100_Apply", result);
            // Bad and stop records take four digits after the date and count separately, so the
            // first stop record is 0001 after two bad ones.
            Assert.Equal(today + "0001", mes.SetResultBad(pwNo, 1, "B01", 3));
            Assert.Equal(today + "0002", mes.SetResultBad(pwNo, 2, "B02", 4));
            Assert.Equal(today + "0001", mes.SetResultStop(pwNo, 1, "S01", 15, "08:00", "08:15"));
            MesDatabase.CallProcedure("spPPC100_Apply_Update", result);
            mes.SetWorkRemQty(result);

            XMESGETPRODUCTRESULT saved = mes.GetProductResult(pwNo).Single();
            // Traced: bad_qty 7 is 3 + 4 from the bad records, not the 5 in p_bad_qty; prd_qty 47
            // is 40 + 7; rem_qty 60 is 100 less the 40 good; stop_tm 15 comes from the stop
            // record.
            Assert.Equal(40, saved.ok_qty);
            Assert.Equal(7, saved.bad_qty);
            Assert.Equal(47, saved.prd_qty);
            Assert.Equal(100, saved.wo_qty);
            Assert.Equal(60L, Convert.ToInt64(MesDatabase.Scalar("SELECT rem_qty FROM PPB100 WHERE wo_no='WO1'")));
            Assert.Equal(15L, Convert.ToInt64(MesDatabase.Scalar("SELECT stop_tm FROM PPC140 WHERE pw_no=@p0", pwNo)));

            // A worker insert that fails is reported, so the finish screen does not complete the order.
            Assert.True(mes.SetWorkers("insert into PPC150(pw_no, pw_sq, worker_id, worker_qty, bUsable) values ('" + pwNo + "',1,'E01',40,1)"));
            // PPC150 has no such column, so the insert fails and SetWorkers returns false.
            Assert.False(mes.SetWorkers("insert into PPC150(pw_no, no_such_column) values ('" + pwNo + "',2)"));
        }

        [Fact]
        public void MonitoringRealStateAndCounts()
        {
            string pwNo = MesDatabase.Start(mes, "WO1");
            MesDatabase.Execute("UPDATE PPC100 SET ok_qty = 12, prd_qty = 14 WHERE pw_no = @p0", pwNo);

            XMESREAL real = Assert.Single(mes.GetRealState());
            // GetRealState reports the facility number as wc_cd and ok_qty 12, not the 14 in
            // prd_qty, as its prd_qty.
            Assert.Equal("M01", real.wc_cd);
            Assert.Equal(12, real.prd_qty);
            Assert.Equal("Cover", real.sName);
            // A rest period around now counts as one work-off.
            MesDatabase.Execute("INSERT INTO product_worktime_off (start_tm, end_tm) VALUES (SUBTIME(CURTIME(), '00:10'), ADDTIME(CURTIME(), '00:10'))");
            Assert.Equal(1, mes.GetProdCount(DateTime.Now.ToString()).Single().work_off);
            System.Data.DataTable count = MesDatabase.CallProcedure("sp_ProdCount", new XMESRESTCOUNT { startDate = DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss") });
            // sp_ProdCount counts 14, the prd_qty set above; DBMsSQL.mDT2List maps the MySQL
            // DataTable as it is.
            Assert.Equal(14, DBMsSQL.mDT2List<XMESRESTCOUNT>(count)[0].CNT);

            // Months are summed per year: March 2023 is not added to March 2024.
            MesDatabase.Execute("INSERT INTO PPC100 (pw_no, wo_no, wrk_dt, start_dt, prd_qty) VALUES ('A', 'WO1', '2023-03-02', '2023-03-02', 5), ('B', 'WO1', '2024-03-02', '2024-03-02', 7)");
            XMESCHART_MONTH march = Assert.Single(mes.GetMonthData("2024"));
            Assert.Equal("2024-03", march.sdate);
            Assert.Equal(7, Convert.ToInt32(march.pCnt));
        }

        [Fact]
        public void DailyCopyReadsTheUsableReferenceData()
        {
            // The MES half of the daily copy: the queries FMyTMs runs before it writes the POP tables.
            MesDatabase.Execute("INSERT INTO basic_factory (fac_cd, fac_nm, bUsable) VALUES ('H10','1공장',1), ('H90','폐쇄',0)");
            MesDatabase.Execute("INSERT INTO basic_dept VALUES ('D1','생산')");
            MesDatabase.Execute("INSERT INTO basic_employee (cCode, sName, Basic_Dept_cCode) VALUES ('E01','Kim','D1'), ('E02','Lee','D9')");
            MesDatabase.Execute("INSERT INTO system_user (cUsr, sUsr, sPWD, bUsable) VALUES ('U1','op','pw',1), ('U2','gone','pw',0)");
            MesDatabase.Execute("INSERT INTO facility_management (fa_no, bEnabled) VALUES ('M02', 0)");
            // The copy queries are private instance fields, read by reflection and run unchanged;
            // a renamed field makes GetField return null and the call throw.
            Func<string, System.Data.DataTable> query = name => DBMySQL.mGetDT((string)typeof(FMyTMs)
                .GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mes));

            // H90, U2 and M02 are flagged unusable or disabled and are left out. E02 is still
            // listed, but its department D9 has no basic_dept row, so DeptName is null.
            Assert.Equal("H10", Assert.Single(DBMySQL.mDT2List<XMESFACTORY>(query("strFactoryQuery"))).fac_cd);
            List<XMESEMPLOYEE> employees = DBMySQL.mDT2List<XMESEMPLOYEE>(query("strEmpQuery"));
            Assert.Equal(new[] { "생산", null }, employees.OrderBy(e => e.cCode).Select(e => e.DeptName));
            Assert.Equal("U1", Assert.Single(DBMySQL.mDT2List<XMESSYSTEMUSER>(query("strSystemUserQuery"))).cUsr);
            Assert.Equal("M01", Assert.Single(DBMySQL.mDT2List<XMESFACILITY>(query("strFacility"))).fa_no);
            Assert.Equal(2, DBMySQL.mDT2List<XMESLINE>(query("strLineQuery")).Count);
            Assert.Equal(4, DBMySQL.mDT2List<XMESCODE>(query("strComCodeQuery")).Count);
        }

        [Fact]
        public void NumberingAndUnknownWorkOrders()
        {
            // Empty PPC100: the first number of the day.
            Assert.Equal("2024030500001", mes.GetPwNo("2024-03-05", "PPC100"));
            // With 2024030500041 stored, the next number for that day is one past it.
            MesDatabase.Execute("INSERT INTO PPC100 (pw_no, wo_no) VALUES ('2024030500041', 'WO9')");
            Assert.Equal("2024030500042", mes.GetPwNo("2024-03-05", "PPC100"));
            Assert.Equal(today + "00001", mes.GetPwNo("PPC100"));

            // An unknown order starts nothing and has no state.
            Assert.True(mes.SetWorkStart("NOPE"));
            // SetWorkStart still returns true for an unknown order, yet PPC100 keeps only the row
            // inserted above.
            Assert.Equal(1L, Convert.ToInt64(MesDatabase.Scalar("SELECT COUNT(*) FROM PPC100")));
            Assert.Equal("", mes.GetAlreadyWork("NOPE"));
            Assert.Empty(mes.GetProductResult("NOPE"));
        }
    }
}
