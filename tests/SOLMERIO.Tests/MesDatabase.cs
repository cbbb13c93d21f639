using System;
using System.IO;
using MySql.Data.MySqlClient;
using SOLMERIO.Entities;
using SOLMERIO.LIB;

namespace SOLMERIO.Tests
{
    /// <summary>
    /// The MES stand-in in the local MariaDB (tests/run.sh creates the database and its user, as
    /// src/Env.ini names them): reloads stubs/mes/mes_schema.sql and points DBMySQL at it with
    /// setConnectString, as the login does.
    /// </summary>
    public static class MesDatabase
    {
        public const string Host = "127.0.0.1", Port = "3306", User = "pop", Password = "pop", Name = "mes";

        public static void Reset()
        {
            DBMySQL.setConnectString(Host, Port, User, Password, Name);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "mes", "mes_schema.sql"))) dir = Path.GetDirectoryName(dir);
            using (MySqlConnection con = new MySqlConnection(DBMySQL._mConString))
            {
                con.Open();
                new MySqlScript(con, File.ReadAllText(Path.Combine(dir, "stubs", "mes", "mes_schema.sql"))).Execute();
            }
        }

        public static void Execute(string sql, params object[] values)
        {
            using (MySqlConnection con = new MySqlConnection(DBMySQL._mConString))
            {
                con.Open();
                MySqlCommand cmd = new MySqlCommand(sql, con);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cmd.ExecuteNonQuery();
            }
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (MySqlConnection con = new MySqlConnection(DBMySQL._mConString))
            {
                con.Open();
                MySqlCommand cmd = new MySqlCommand(sql, con);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Calls a procedure with the parameters DBMySQL.setProcParam builds, as DBMySQL.CallProcedure
        /// and CallProcedureCount do (their error dialog keeps them from running under Mono).
        /// </summary>
        public static System.Data.DataTable CallProcedure(string name, object model)
        {
            using (MySqlConnection con = new MySqlConnection(DBMySQL._mConString))
            {
                con.Open();
                MySqlCommand cmd = new MySqlCommand(name, con) { CommandType = System.Data.CommandType.StoredProcedure };
                foreach (MySqlParameter param in DBMySQL.setProcParam(model)) cmd.Parameters.Add(param);
                System.Data.DataTable table = new System.Data.DataTable();
                new MySqlDataAdapter(cmd).Fill(table);
                return table;
            }
        }

        /// <summary>
        /// Starts a work order as FMyTMs.SetWorkStart and StartOrder do (StartOrder's error dialog
        /// keeps it from running under Mono): state 200 and a PPC100 row numbered by GetPwNo.
        /// </summary>
        public static string Start(FMyTMs mes, string woNo)
        {
            string pwNo = mes.GetPwNo(DateTime.Now.ToString("yyyy-MM-dd"), "PPC100");
            Execute("UPDATE PPB100 SET stat_bc='200' WHERE wo_no=@p0", woNo);
            Execute("INSERT INTO PPC100(pw_no, wo_no, cdt, start_dt, end_yn) VALUES(@p0, @p1, now(), now(), 0)", pwNo, woNo);
            return pwNo;
        }

        /// <summary>Reference data and three work orders of factory H10.</summary>
        public static void Seed()
        {
            Execute(@"INSERT INTO basic_code (sCategory, sCategoryName, cCode, sName, iSeq) VALUES
                ('cOrderState','order state','100','대기',1), ('cOrderState','order state','200','생산중',2),
                ('cOrderState','order state','300','생산완료',3), ('cDayNight','shift','D','주간',1)");
            Execute(@"INSERT INTO basic_workcenter (wc_cd, wc_nm, fac_cd, prc_cd) VALUES
                ('EJT01','사출','H10','EJT'), ('PNT01','도장','H10','PNT')");
            Execute("INSERT INTO basic_item (cCode, sCode, sName, cvt) VALUES ('I1','P-100','Cover',2), ('I2','P-200','Case',0)");
            Execute("INSERT INTO facility_management (fa_no, fa_nm, fac_cd, wc_cd) VALUES ('M01','Press 1','H10','EJT01')");
            Execute(@"INSERT INTO PPB100 (wo_no, wo_dt, fac_cd, wc_cd, dn_bc, itm_id, wo_qty, rem_qty, stat_bc) VALUES
                ('WO1', CURDATE(), 'H10', 'EJT01', 'D', 'I1', 100, 100, '100'),
                ('WO2', CURDATE(), 'H10', 'PNT01', 'N', 'I2', 50, 50, '100'),
                ('WO3', CURDATE(), 'H10', 'EJT01', 'D', 'I1', 10, 0, '300')");
        }
    }
}
