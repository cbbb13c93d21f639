/*
 * Reads master data (work centers, factories, common codes, employees, system users, facilities
 * and non-operation reasons) from MySQL and copies each set into a second store through XProc
 * procedure calls: first the matching delete procedure, then one set call per source row. FMyTMs
 * also drives the production flow on MySQL. It lists work orders from PPB100, numbers and opens
 * result rows in PPC100 when an order starts, and deletes or closes those rows on cancel or
 * finish. It also records defect and stop rows and reads chart and monitoring figures. Order
 * status in PPB100 and the end_yn flag in PPC100 are the shared state these methods pass between
 * each other. FromMs reads and writes the second store through the GET and SET variants of the
 * same XProc procedure families, and UserInfo keeps login values in process-wide static fields.
 */
using SOLMERIO.LIB;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows;

namespace SOLMERIO.Entities
{
    /// <summary>
    /// 공통코드 조회
    /// </summary>
    public class FMyTMs
    {
        /// <summary>
        /// Unlike the other queries, this one has no trailing semicolon, so GetLineInfo can append
        /// an "and fac_cd=" clause to it; a semicolon here would break that filtered form.
        /// </summary>
        private string strLineQuery = "SELECT * FROM basic_workcenter where bUsable=1";
        private string strFactoryQuery = "SELECT * FROM basic_factory where bUsable=1";
        private string strComCodeQuery = "SELECT * FROM basic_code WHERE bUsable=1;";
        /// <summary>
        /// The correlated subquery adds the department name as a DeptName column, which
        /// GetEmployeeInfo copies into XEP_DeptName; an employee whose department code matches no
        /// basic_dept row gets NULL there.
        /// </summary>
        private string strEmpQuery = "SELECT *, (SELECT sName FROM basic_dept bb WHERE 1=1 and bb.cCode=aa.Basic_Dept_cCode) AS DeptName FROM basic_employee aa WHERE aa.bUsable=1;";

        private string strSystemUserQuery = "SELECT * FROM system_user WHERE bUsable=1;";
        /// <summary>
        /// A facility is copied only when both flags are 1, so a usable but disabled facility is
        /// left out of the equipment sync.
        /// </summary>
        private string strFacility = "SELECT * FROM facility_management WHERE bUsable=1 AND bEnabled=1;";

        /// <summary>
        /// No state is set here; the only fields are the query strings, so every instance behaves
        /// the same and one can be created per call.
        /// </summary>
        public FMyTMs()
        {


        }

        /// <summary>
        /// Converts any value to its string form and runs MySqlHelper.EscapeString on it, which
        /// backslash-escapes quote and backslash characters, so the result can sit inside a
        /// single-quoted SQL literal; for example ab'c becomes ab\'c. Null gives an empty string.
        /// Numeric arguments placed straight into format strings elsewhere do not pass through
        /// here.
        /// </summary>
        private static string Esc(object value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value.ToString());
        }

        /// <summary>
        /// 설비 정보 가져 오기
        /// </summary>
        /// <returns></returns>
        public bool GetFacilityInfo()
        {
            // Sync pattern shared by the master-data methods: if mGetDT returns no table, the
            // method returns false before the target is touched; otherwise the delete procedure
            // runs, then one set call per row, and true is returned. An exception thrown after the
            // delete leaves only the rows written so far and returns false.
            try
            {
                DataTable dt = DBMySQL.mGetDT(strFacility);
                lorratixUtil _util = new lorratixUtil();

                if(dt != null)
                {
                    List<XMESFACILITY> _itm = DBMySQL.mDT2List<XMESFACILITY>(dt);

                    // One XPCEQUIP object is reused for the delete and for every row; each pass
                    // overwrites the fields assigned below before the set call, so fields not
                    // assigned in the loop are passed along unchanged from call to call.
                    XPCEQUIP _xpceq = new XPCEQUIP();

                    XProc.SetProc<XPCEQUIP>(eSP.XPCEQUIP_DEL, _xpceq);


                    foreach (XMESFACILITY facility in _itm)
                    {
                        _xpceq.EQU_No = facility.fa_no;
                        _xpceq.EQU_Name = facility.fa_nm;
                        _xpceq.EQU_Type = facility.fa_bc;
                        _xpceq.EQU_Grp1 = facility.fa_grp1_cd;
                        _xpceq.EQU_Grp2 = facility.fa_grp2_cd;
                        // The date columns from facility_management go through lorratixDate before
                        // being stored, so the target receives that helper's result rather than
                        // the raw column value.
                        _xpceq.EQU_SetDT = _util.lorratixDate(facility.set_dt);
                        _xpceq.EQU_OutDT = _util.lorratixDate(facility.out_dt);
                        _xpceq.EQU_Maker = facility.maker;
                        _xpceq.EQU_MakeDT = _util.lorratixDate(facility.make_dt);
                        _xpceq.EQU_ChkDept = _util.lorratixDate(facility.chk_dept);
                        _xpceq.EQU_ChkEmp = facility.chk_emp;
                        _xpceq.EQU_FacCd = facility.fac_cd;
                        _xpceq.EQU_WcCd = facility.wc_cd;
                        XProc.SetProc<XPCEQUIP>(eSP.XPCEQUIP_SET, _xpceq);
                    }
                    // True also when the source query returned no rows; the delete has still run
                    // and no set call follows.
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// 공장 정보 가져 오기
        /// </summary>
        /// <returns></returns>
        public bool GetFactoryInfo()
        {
            try
            {
                DataTable dt = DBMySQL.mGetDT(strFactoryQuery);
                if (dt != null)
                {
                    List<XMESFACTORY> _itm = DBMySQL.mDT2List<XMESFACTORY>(dt);

                    XPCFACTORY _xpcFactory = new XPCFACTORY();
                    // FAC_Idx is 0 for the delete and is reset to 0 before each set call, so no
                    // row carries an index left from an earlier pass.
                    _xpcFactory.FAC_Idx = 0;
                    XProc.SetProc<XPCFACTORY>(eSP.XPCFACTORY_DEL, _xpcFactory);

                    foreach (XMESFACTORY fact in _itm)
                    {
                        _xpcFactory.FAC_Idx = 0;
                        _xpcFactory.FAC_Cd = fact.fac_cd;
                        _xpcFactory.FAC_Name = fact.fac_nm;
                        _xpcFactory.FAC_BsCd = fact.bs_cd;
                        _xpcFactory.FAC_CoCd = fact.co_cd;
                        _xpcFactory.FAC_Cid = fact.cid;

                        XProc.SetProc<XPCFACTORY>(eSP.XPCFACTORY_SET, _xpcFactory);
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// 사원정보
        /// </summary>
        /// <returns></returns>
        public bool GetEmployeeInfo()
        {
            try
            {
                // Employees come from strEmpQuery, so the department name is looked up through
                // Basic_Dept_cCode in the same query rather than by a second call.
                DataTable dt = DBMySQL.mGetDT(strEmpQuery);
                if (dt != null)
                {
                    List<XMESEMPLOYEE> _itm = DBMySQL.mDT2List<XMESEMPLOYEE>(dt);

                    XPCEMPLOYEE _xpcEmp = new XPCEMPLOYEE();

                    XProc.SetProc<XPCEMPLOYEE>(eSP.XPCEMP_DEL, _xpcEmp);

                    foreach (XMESEMPLOYEE emp in _itm)
                    {
                        _xpcEmp.XEP_Cd = emp.cCode;
                        _xpcEmp.XEP_Name = emp.sName;
                        _xpcEmp.XEP_DeptCd = emp.Basic_Dept_cCode;
                        _xpcEmp.XEP_DeptName = emp.DeptName;

                        XProc.SetProc<XPCEMPLOYEE>(eSP.XPCEMP_SET, _xpcEmp);
                    }                    
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// 라인정보
        /// </summary>
        /// <param name="strFactory"></param>
        /// <returns></returns>
        public bool GetLineInfo(string strFactory="")
        {
            try
            {
                // With the default empty factory code the base query runs as is and every usable
                // work center is read. With a code such as F01 the query becomes "... where
                // bUsable=1 and fac_cd='F01';".
                string query = strLineQuery;
                if(strFactory!="")
                {
                    query += " and fac_cd='" + Esc(strFactory) + "';";
                }

                DataTable dt = DBMySQL.mGetDT(query);
                if (dt != null)
                {
                    List<XMESLINE> _itm = DBMySQL.mDT2List<XMESLINE>(dt);

                    XPCLINE _xpcLine = new XPCLINE();
                    _xpcLine.LIN_Idx = 0;
                    // The delete runs before the loop whichever filter was used; afterwards only
                    // the lines returned by the query, which may belong to a single factory, are
                    // written.
                    XProc.SetProc<XPCLINE>(eSP.XPCLINE_DEL, _xpcLine);

                    foreach (XMESLINE line in _itm)
                    {
                        _xpcLine.LIN_Idx = 0;
                        _xpcLine.LIN_Cd = line.wc_cd;
                        _xpcLine.LIN_Name = line.wc_nm;
                        _xpcLine.LIN_FacCd = line.fac_cd;
                        _xpcLine.LIN_PrcCd = line.prc_cd;

                        XProc.SetProc<XPCLINE>(eSP.XPCLINE_SET, _xpcLine);
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }


        /// <summary>
        /// 비가동 사유 정보
        /// </summary>
        /// <returns></returns>
        public bool GetNWorkInfo()
        {
            try
            {
                // Only non-operation reasons with bUsable=1 are read; unlike the other syncs, the
                // query text is written inline here rather than kept in a field.
                DataTable dt = DBMySQL.mGetDT("SELECT * FROM product_non_operation WHERE bUsable=1;");
                if (dt != null)
                {
                    List<XMESNONWORK> _itm = DBMySQL.mDT2List<XMESNONWORK>(dt);

                    XPCNONWORK _xpcNw = new XPCNONWORK();                    

                    // The delete is called with a newly built XPCNONWORK before any field is set;
                    // each row then overwrites code, name, group code and cid on that same object.
                    XProc.SetProc<XPCNONWORK>(eSP.XPCNONWORK_DEL, _xpcNw);

                    foreach (XMESNONWORK nwork in _itm)
                    {
                        _xpcNw.XNW_CD = nwork.stop_cd;
                        _xpcNw.XNW_NM = nwork.stop_nm;
                        _xpcNw.XNW_GRPCD = nwork.grp1_cd;
                        _xpcNw.XNW_CID = nwork.cid;

                        XProc.SetProc<XPCNONWORK>(eSP.XPCNONWORK_SET, _xpcNw);
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// 공통코드 정보
        /// </summary>
        /// <returns></returns>
        public bool GetCommonCode()
        {
            try
            {
                DataTable dt = DBMySQL.mGetDT(strComCodeQuery);
                if (dt != null)
                {
                    List<XMESCODE> _itm = DBMySQL.mDT2List<XMESCODE>(dt);

                    XPCCODE _xpcCode = new XPCCODE();

                    XProc.SetProc<XPCCODE>(eSP.XPCCODE_DEL, _xpcCode);

                    foreach (XMESCODE code in _itm)
                    {
                        // COM_Idx is reset to 0 for each row, while category, category name, code,
                        // code name and iSeq are copied from basic_code as they are.
                        _xpcCode.COM_Idx = 0;
                        _xpcCode.COM_Category = code.sCategory;
                        _xpcCode.COM_CategoryName = code.sCategoryName;
                        _xpcCode.COM_Code = code.cCode;
                        _xpcCode.COM_CodeName = code.sName;
                        _xpcCode.COM_iSeq = code.iSeq;

                        XProc.SetProc<XPCCODE>(eSP.XPCCODE_SET, _xpcCode);
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// 작업지시서 가져오기
        /// </summary>
        /// <returns></returns>
        public List<XMESWORKORDER> GetWorkOrder(string fac_cd, string wc_cd, string dn_bc)
        {
            // wc_cd and dn_bc are matched with LIKE '%…%', so an empty string matches every value.
            // fac_cd must match exactly. Orders with status 300 or 400 are left out. Rows in
            // production sort first, completed ones last, and all others in between. The PPC100
            // join keeps only results that are not finished (end_yn=0).
            DataTable dt = DBMySQL.mGetDT(string.Format(@"
                      SELECT 
                        a.*
                      	,b.sName AS sName
                      	,c.wc_nm AS sWorkCenter 
                      	,d.sName AS sItmName
                      	,d.sCode AS sItmCode
                      	,e.pw_no AS sPwNo
	                    ,e.start_dt AS sSDt
                      FROM PPB100 a
                      LEFT JOIN basic_code b 		ON a.stat_bc = b.cCode AND b.sCategory = 'cOrderState'
                      LEFT JOIN basic_workcenter c ON a.wc_cd = c.wc_cd
                      LEFT JOIN basic_item d 		ON a.itm_id = d.cCode
                      LEFT JOIN PPC100 e 	ON a.wo_no = e.wo_no AND e.end_yn = 0
                      WHERE 
                      	1 = 1 
                      	AND a.fac_cd  = '{0}' 
                         AND a.wc_cd   LIKE '%{1}%' 
                         AND a.dn_bc   LIKE '%{2}%' 
                         AND a.stat_bc NOT IN ('300', '400')
                      ORDER BY( CASE b.sName WHEN '생산중' THEN 1 WHEN '생산완료' THEN 3 ELSE 2 END) ASC;"
                   , Esc(fac_cd), Esc(wc_cd), Esc(dn_bc)));
            // The list mirrors the query rows. An order with more than one PPC100 row where
            // end_yn=0 appears once for each such row, and an order with none gets null sPwNo and
            // sSDt. Null comes back only when mGetDT returns no table.
            if (dt != null)
            {
                return DBMySQL.mDT2List<XMESWORKORDER>(dt);
            }

            return null;
        }

        /// <summary>
        /// 실적번호 채번하기
        /// </summary>
        /// <param name="strDate"></param>
        /// <param name="strTable"></param>
        /// <returns></returns>
        public string GetPwNo(string strDate, string strTable)
        {
            // Builds a number from the date as yyyyMMdd followed by a five-digit sequence. @seq is
            // one more than the largest last-five-digit part among PPC100 numbers whose first
            // eight characters equal that date; when the day has none, IFNULL gives 0 and @seq is
            // 1. LEFT('00000', 5 - LENGTH(@seq)) pads it: if the day's highest number ends in
            // 00041, @seq is 42, the padding is '000', and the result ends in 00042.
            string strRetVal = string.Format(@"Set @seq = (SELECT IFNULL(MAX(RIGHT(pw_no, 5)), 0) + 1
                                             FROM   PPC100
                                             WHERE  LEFT(pw_no, 8) = DATE_FORMAT(STR_TO_DATE('{0}', '%Y-%m-%d'), '%Y%m%d')
                                                                     );
                                             
                                             Set @pw_no = (SELECT CONCAT(DATE_FORMAT(STR_TO_DATE('{0}', '%Y-%m-%d'), '%Y%m%d')
                                                                                                              ,LEFT('00000', (5 - LENGTH(@seq)))
                                                                                                              ,@seq
                                                                                                              ));
                                             SELECT @pw_no AS 'pw_no';"
                , Esc(strDate));
            DataTable dt = DBMySQL.mGetDT(strRetVal);
            if (dt != null)
            {
                // The result is the first column of the last returned row. When mGetDT gives no
                // table, an empty string comes back, which StartOrder treats as a failed draw and
                // retries.
                foreach (DataRow row in dt.Rows)
                {
                    strRetVal = row[0].ToString();
                }

                return strRetVal;
            }
            return "";
        }

        /// <summary>
        /// 실적번호 채번하기
        /// </summary>
        /// <param name="strTable"></param>
        /// <returns></returns>
        public string GetPwNo(string strTable)
        {
            // Asks the database function $CodeNo3 for a number. It passes the local DateTime.Now,
            // formatted with the current culture's default pattern, and the escaped table name.
            // The first column of the last row is returned, or an empty string when no table comes
            // back.
            string strRetVal = "SELECT $CodeNo3('" + DateTime.Now.ToString() + "','" + Esc(strTable) + "') AS PWNO;";
            DataTable dt = DBMySQL.mGetDT(strRetVal);
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    strRetVal = row[0].ToString();
                }

                return strRetVal;
            }
            return "";
        }

        /// <summary>
        /// 불량번호 채번하기
        /// </summary>
        /// <returns></returns>
        public string GetBadNo()
        {
            // Same pattern as GetStopNo with PPC130 in place of PPC140. $iCode receives the table
            // name, today's date as yyyy-MM-dd, an empty string and 1. Its single column is
            // returned, or an empty string when no table comes back.
            string strRetVal = "SELECT $iCode('PPC130','" + DateTime.Now.ToString("yyyy-MM-dd") + "','',1) AS BADNO";
            DataTable dt = DBMySQL.mGetDT(strRetVal);
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    strRetVal = row[0].ToString();
                }

                return strRetVal;
            }
            return "";
        }

        public string SetResultBad(string bad_pw_no, int bad_seq, string bad_cd, int bad_qty)
        {
            // The defect number is drawn before the PPC130 insert and returned to the caller
            // whatever mDML returns; seq and qty are written as their decimal text inside quotes.
            string _badNo = GetBadNo();
            DBMySQL.mDML(string.Format("INSERT INTO PPC130 (pw_no, seq, bad_cd, bad_qty) VALUES ('{0}','{1}','{2}','{3}')", Esc(bad_pw_no), bad_seq, Esc(bad_cd), bad_qty), false, "");
            return _badNo;
        }

        /// <summary>
        /// 사용자 계정 정보 가져 오기
        /// </summary>
        /// <returns></returns>
        public bool GetSystemUser()
        {
            try
            {
                DataTable dt = DBMySQL.mGetDT(strSystemUserQuery);

                // Unlike the other syncs, a missing table shows a message box before returning
                // false; a table with no rows still runs the delete and returns true.
                if (dt == null)
                {
                    MessageBox.Show("데이터베이스에 연결할수 없습니다-.\n");
                    return false;
                }

                List<XMESSYSTEMUSER> _itm = DBMySQL.mDT2List<XMESSYSTEMUSER>(dt);

                XPCSYSTEMUSER _XPCUser = new XPCSYSTEMUSER();

                XProc.SetProc<XPCSYSTEMUSER>(eSP.XPCSYS_DEL, _XPCUser);

                foreach (XMESSYSTEMUSER user in _itm)
                {
                    _XPCUser.SYS_Cd = user.cUsr;
                    _XPCUser.SYS_Name = user.sUsr;
                    // The sPWD value is copied into SYS_Pwd unchanged, together with user code,
                    // name, company code and factory code.
                    _XPCUser.SYS_Pwd = user.sPWD;
                    _XPCUser.SYS_CoCd = user.co_cd;
                    _XPCUser.SYS_FacCd = user.fac_cd;
                    XProc.SetProc<XPCSYSTEMUSER>(eSP.XPCSYS_SET, _XPCUser);
                }
            }
            catch (Exception ex)
            {
                // The exception message is appended, so failures in the delete or set procedures
                // are reported under the same connection text as a failed query.
                MessageBox.Show("데이터베이스에 연결할수 없습니다.\n" + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 실적 등록
        /// </summary>
        /// <param name="_pr"></param>
        /// <returns></returns>
        public bool SetProductResult(object _pr)
        {
            // Hands the caller's object to the spPPC100_Apply stored procedure through
            // CallProcedure and returns its result; CallProcedure decides how the object's members
            // become parameters.
            return DBMySQL.CallProcedure("spPPC100_Apply", _pr);
        }

        /// <summary>
        /// 실적 등록
        /// </summary>
        /// <param name="_pr"></param>
        /// <returns></returns>
        public bool SetProductResultUpdate(object _pr)
        {
            // Same as SetProductResult but runs spPPC100_Apply_Update.
            return DBMySQL.CallProcedure("spPPC100_Apply_Update", _pr);
        }
        /// <summary>
        /// 작업실적 결과 가소오기
        /// </summary>
        /// <param name="strPwno"></param>
        /// <returns></returns>
        public List<XMESGETPRODUCTRESULT> GetProductResult(string strPwno)
        {
            // Returns every PPC100 row with that result number, such as the one StartOrder opened,
            // or null when mGetDT gives no table.
            DataTable dt = DBMySQL.mGetDT("SELECT * FROM PPC100 WHERE pw_no='" + Esc(strPwno) + "';");
            if (dt != null)
            {
                return DBMySQL.mDT2List<XMESGETPRODUCTRESULT>(dt);
            }

            return null;
        }

        /// <summary>
        /// 작업지시 시작
        /// </summary>
        /// <param name="strDate"></param>
        /// <param name="strWono"></param>
        public void StartOrder(string strDate, string strWono)
        {
            // strDate has to be yyyy-MM-dd for the STR_TO_DATE call inside GetPwNo; SetWorkStart
            // passes today's date in that form.
            string PwNo = GetPwNo(strDate, "PPC100");
            // The first attempt is retried only when it comes back empty, up to five times, and the
            // retries stop at the first number. After five empty retries the error is shown and no
            // result row is written.
            if (PwNo == null || PwNo == "")
            {
                for (int i = 0; i < 5; i++)
                {
                    PwNo = GetPwNo(strDate, "PPC100");
                    if (PwNo != "") break;
                    if (i == 4)
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("실적번호 채번에 실패하였습니다.\n작업취소후 다시 시도해주세요.", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
            }

            // The new row has end_yn=0, which is what GetWorkOrder joins on to show the running
            // result number and start time.
            DBMySQL.mDML(string.Format("INSERT INTO PPC100(pw_no, wo_no, cdt, start_dt, end_yn ) VALUES('{0}','{1}',now(),now(),0);", Esc(PwNo), Esc(strWono)), false, "");
        }

        /// <summary>
        /// 작업시작 시 생성한 실적번호 삭제
        /// </summary>
        /// <param name="strPwno"></param>
        public void CancelOrder(string strPwno)
        {
            // Removes every PPC100 row with this result number; SetWorkCancel calls it only after
            // its status update changed exactly one order row.
            DBMySQL.mDML("DELETE FROM PPC100 WHERE pw_no='" + Esc(strPwno) + "';", false, "");
        }

        /// <summary>
        /// 비가동 번호 채번
        /// </summary>
        /// <returns></returns>
        public string GetStopNo()
        {
            // Asks $iCode for a stop number, passing PPC140, today's date as yyyy-MM-dd, an empty
            // string and 1. The first column of the last returned row is the result, and an empty
            // string comes back when no table is returned.
            string strRetVal = "SELECT $iCode('PPC140','" + DateTime.Now.ToString("yyyy-MM-dd") + "','',1) AS StopNo";
            DataTable dt = DBMySQL.mGetDT(strRetVal);
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    strRetVal = row[0].ToString();
                }

                return strRetVal;
            }
            return "";
        }

        /// <summary>
        /// 비가동 세부 내역 등록
        /// </summary>
        /// <returns></returns>
        public string SetResultStop(string stop_pw_no, int stop_seq, string stop_cd, int stop_tm, string stop_fr, string stop_to)
        {
            // The stop number is drawn first and returned after the PPC140 insert; stop_seq and
            // stop_tm are written as decimal text in quotes, while stop_fr and stop_to are escaped
            // and passed as given.
            string _sNo = GetStopNo();
            DBMySQL.mDML(string.Format("INSERT INTO PPC140(pw_no, seq, stop_cd, stop_tm, stop_fr, stop_to) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}')",
                Esc(stop_pw_no)
                , stop_seq
                , Esc(stop_cd)
                , stop_tm
                , Esc(stop_fr)
                , Esc(stop_to)), false, "");

            return _sNo;
        }

        /// <summary>
        /// 사작전 이미 선택된 작업 체크
        /// </summary>
        /// <param name="strWono"></param>
        /// <returns></returns>
        public string GetAlreadyWork(string strWono)
        {
            // Returns the order's stat_bc, or an empty string when no row matches or no table
            // comes back; if several rows share the number, the last one's status wins.
            string strRetVal = string.Empty;
            DataTable dt = DBMySQL.mGetDT("SELECT stat_bc FROM PPB100 WHERE wo_no='" + Esc(strWono) + "';");
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    strRetVal = row[0].ToString();
                }
                return strRetVal;
            }
            return strRetVal;
        }

        /// <summary>
        /// 작업시작 update
        /// </summary>
        /// <param name="strWono"></param>
        /// <returns></returns>
        public bool SetWorkStart(string strWono)
        {
            // The start goes ahead only when the order has no open result row (COUNT 0); a failed
            // query counts as not startable.
            if (Convert.ToString(DBMySQL.mScalar("SELECT COUNT(*) as Exist FROM PPC100 WHERE wo_no = '" + Esc(strWono) + "' AND end_yn <> 1;")) == "0")
            {
                // Only this update moves the order to stat_bc '200', and StartOrder opens a PPC100
                // row only when exactly one order row changed. Orders with this status are the
                // ones GetMonitoringInfo and GetRealState list.
                if ((int)DBMySQL.mDML("UPDATE PPB100 SET stat_bc='200' WHERE wo_no='" + Esc(strWono) + "';",false,"")==1)
                {
                    StartOrder(DateTime.Now.ToString("yyyy-MM-dd"), strWono);
                }
                // True means the open-row check passed, even if the update matched no order and no
                // result row was created.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 작업취소 update
        /// </summary>
        /// <param name="strWono"></param>
        /// <param name="strPwno"></param>
        /// <returns></returns>
        public bool SetWorkCancel(string strWono, string strPwno)
        {
            // The order goes to stat_bc '100', and the result row is deleted only when exactly one
            // order row changed; true is returned in every case that does not throw.
            if ((int)DBMySQL.mDML("UPDATE PPB100 SET stat_bc='100' WHERE wo_no='" + Esc(strWono) + "';", false, "") == 1)
            {
                CancelOrder(strPwno);
            }
            return true;
        }

        /// <summary>
        /// 작업수량완료 update
        /// </summary>
        /// <param name="strWono"></param>
        /// <returns></returns>
        public bool SetWorkComplete(string strWono, string stat_bc)
        {
            // Writes whatever status the caller passes; with '300' or '400' the order drops out of
            // GetWorkOrder, which excludes those two. The open PPC100 row is not touched here.
            DBMySQL.mDML($"UPDATE PPB100 SET stat_bc='{Esc(stat_bc)}' WHERE wo_no='{Esc(strWono)}'", false, "");
            return true;
        }

        /// <summary>
        /// 작업 수량 차감
        /// </summary>
        /// <param name="_pr"></param>
        /// <returns></returns>
        public bool SetWorkRemQty(XMESPRODUCTRESULT _pr)
        {
            // Subtracts this result's good quantity from rem_qty; for example, rem_qty 100 and
            // p_ok_qty 30 leave 70. Calling it twice for the same result subtracts twice.
            DBMySQL.mDML("UPDATE PPB100 SET rem_qty = rem_qty - " + _pr.p_ok_qty + " WHERE wo_no='" + Esc(_pr.p_wo_no) + "';", false, "");
            return true;
        }

        /// <summary>
        /// The query text runs exactly as given, so the caller is responsible for escaping the
        /// values in it. False when the statement failed (DBMySQL.mGetLastError tells why).
        /// </summary>
        public bool SetWorkers(string query)
        {
            return DBMySQL.mDML(query, false, "") != null;
        }

        /// <summary>
        /// 작업완료 update
        /// </summary>
        /// <param name="strWono"></param>
        /// <returns></returns>
        public bool SetWorkCompleteAll(string strWono)
        {
            // Status '400' removes the order from GetWorkOrder's list; closing the PPC100 row is
            // left to SetEndWork.
            DBMySQL.mDML("UPDATE PPB100 SET stat_bc='400' WHERE wo_no='" + Esc(strWono) + "';", false, "");
            return true;
        }

        /// <summary>
        /// 작업완료 되었을 때 end_yn Update
        /// </summary>
        /// <param name="pw_no"></param>
        public void SetEndWork(string pw_no)
        {            
            // Once end_yn is 1, the row no longer joins into GetWorkOrder's sPwNo and sSDt, and
            // SetWorkStart's count of open rows no longer includes it, so the order can be started
            // again.
            DBMySQL.mDML($"UPDATE PPC100 SET end_yn = 1 WHERE pw_no = '{Esc(pw_no)}'", false, "");
        }

        /// <summary>
        /// 모니터링 표 데이터 가져 오기
        /// </summary>
        /// <returns></returns>
        public XPCMONITORING GetMonitoringInfo()
        {
            try
            {
                // Returns at most one record: orders with stat_bc '200' and wc_cd '100', newest
                // wo_dt first. Status name, work center, item code, result number and start time
                // come from scalar subqueries, and the server time comes back as svdt. A PPC100
                // subquery that matches more than one row makes the query fail, and that case, a
                // missing table and any exception all give null.
                DataTable dt = DBMySQL.mGetDT(string.Format(@"SELECT *,  (SELECT aa.sName FROM  basic_code aa WHERE 1=1 AND a.stat_bc=aa.cCode AND aa.sCategory='cOrderState' ) AS sName 
                                ,(SELECT bb.wc_nm FROM  basic_workcenter  bb WHERE 1=1 AND a.wc_cd=bb.wc_cd ) AS sWorkCenter 
                                ,(SELECT cc.sCode FROM  basic_item  cc WHERE 1=1 AND a.itm_id=cc.cCode ) AS sItmName
                                ,(SELECT dd.pw_no FROM PPC100 dd WHERE 1=1 AND a.wo_no=dd.wo_no) AS sPwNo
                                ,(SELECT ee.start_dt  FROM PPC100 ee WHERE 1=1 AND a.wo_no=ee.wo_no) AS sSDt
                                ,NOW() as svdt
                                FROM PPB100 a WHERE 1 = 1 AND stat_bc = '200' AND wc_cd = '100' ORDER BY wo_dt DESC"));
                if (dt == null)
                {
                    return null;
                }
                if (dt.Rows.Count > 0)
                {
                    // All rows are mapped before the first is taken, so the ORDER BY decides which
                    // order is shown.
                    return DBMySQL.mDT2List<XPCMONITORING>(dt)[0];
                }
                return null;
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// 제품 생성 타이머
        /// </summary>
        /// <param name="strStartTime"></param>
        /// <returns></returns>
        public List<XMESREST> GetProdCount(string strStartTime)
        {
            // work_off counts the usable off-time windows in product_worktime_off that contain the
            // server's current time, with the start inclusive and the end exclusive. For windows
            // 12:00–13:00 and 15:00–15:10, the count is 1 at 12:30 and 0 at 13:00. With no usable
            // rows, SUM yields NULL rather than 0.
            DataTable dt = DBMySQL.mGetDT(string.Format($@"SELECT SUM((CASE WHEN CURTIME() >= start_tm AND CURTIME() < end_tm then 1 ELSE 0 END )) AS work_off
                                FROM product_worktime_off  WHERE  busable =1;", strStartTime, Convert.ToDateTime(strStartTime).ToString("HH:mm")));

            if (dt != null)
            {
                return DBMySQL.mDT2List<XMESREST>(dt);
            }
            return null;
        }

        public int SetProductCount(object _pr)
        {
            // Runs sp_ProdCount with the caller's object and reads CNT from the first returned
            // row; 0 comes back only when no table is returned. The rows are mapped with
            // DBMsSQL.mDT2List, not the DBMySQL one used elsewhere in this class.
            DataTable dt = DBMySQL.CallProcedureCount("sp_ProdCount", _pr);
            if(dt != null)
            {
                return DBMsSQL.mDT2List<XMESRESTCOUNT>(dt)[0].CNT;
            }

            return 0;
        }

        public List<XMESCHART_MONTH> GetMonthData(string strYear)
        {
            // Rows are grouped by year-month, so each row is one calendar month, and then filtered
            // by year with LIKE.
            DataTable dt = DBMySQL.mGetDT($@"SELECT * FROM (SELECT DATE_FORMAT(start_dt, '%Y-%m') as sdate,DATE_FORMAT(start_dt, '%m') as sday,SUM(wo_qty) AS tCnt,
                                            SUM(prd_qty) AS pCnt,SUM(ok_qty) AS oCnt,SUM(bad_qty) AS bCnt FROM PPC100 WHERE  not wrk_dt IS NULL 
                                            GROUP BY sdate,sday)a WHERE a.sdate LIKE CONCAT('%', '" + Esc(strYear) + "','%');");

            // Each row has sdate as year-month, sday as the two-digit month, and sums of wo_qty,
            // prd_qty, ok_qty and bad_qty; only results with a wrk_dt are counted. Null when no
            // table comes back.
            if (dt != null)
            {
                return DBMySQL.mDT2List<XMESCHART_MONTH>(dt);
            }

            return null;
        }

        public List<XMESCHART_MONTH> GetDayData(string strYear)
        {
            // Same sums and year filter as GetMonthData, but grouped by year-month and day, so
            // each row is one calendar day and sday is its two-digit day of the month.
            DataTable dt = DBMySQL.mGetDT($@"SELECT * FROM (SELECT DATE_FORMAT(start_dt, '%Y-%m') as sdate,DATE_FORMAT(start_dt, '%d') as sday, SUM(wo_qty) AS tCnt,
                                            SUM(prd_qty) AS pCnt,SUM(ok_qty) AS oCnt,SUM(bad_qty) AS bCnt FROM PPC100 WHERE  not wrk_dt IS NULL 
                                            GROUP BY sdate,sday)a WHERE a.sdate LIKE CONCAT('%', '" + Esc(strYear) + "','%');");

            if (dt != null)
            {
                return DBMySQL.mDT2List<XMESCHART_MONTH>(dt);
            }

            return null;
        }

        public List<XMESCHART_MONTH> GetWeekData()
        {
            // BETWEEN is inclusive at both ends, so the range runs from seven days before today
            // through today, up to eight dates. Each row is one date, with sday as MM-dd and
            // DAYNAME as the abbreviated weekday from %a; rows with null prd_qty are left out.
            DataTable dt = DBMySQL.mGetDT($@" SELECT DATE(start_dt) sdate,	   DATE_FORMAT(start_dt, '%m-%d') as sday,  	SUM(wo_qty) AS tCnt,		SUM(prd_qty) AS pCnt, 
		                                    SUM(ok_qty) AS oCnt, 		SUM(bad_qty) AS bCnt,	   DATE_FORMAT(start_dt,'%a') DAYNAME		FROM PPC100
		                                    WHERE    	DATE(start_dt) BETWEEN DATE(NOW()) - INTERVAL 1 WEEK AND DATE(NOW()) AND NOT prd_qty IS null		GROUP BY DATE(start_dt);");

            if (dt != null)
            {
                return DBMySQL.mDT2List<XMESCHART_MONTH>(dt);
            }

            return null;
        }

        public List<XMESREAL> GetRealState()
        {
            // Lists orders with stat_bc '200' with their summed ok_qty as prd_qty. The inner joins
            // show an order only when it has a PPC100 row, a work center, an item and a facility
            // on that work center. The wc_cd column in the result holds the facility number fa_no,
            // not the work center code. Rows are grouped by order and sorted by work center name.
            DataTable dt = DBMySQL.mGetDT(@"SELECT 
                                	a.fac_cd
                                	,a.wo_no
                                	,c.wc_nm
                                	,e.fa_no AS wc_cd
                                	,d.sName
                                	,a.wo_qty
                                	,a.rem_qty
	                                ,b.start_dt
                                	,IFNULL(SUM(b.ok_qty),0) AS prd_qty
                                FROM PPB100 a
                                JOIN PPC100 b ON a.wo_no = b.wo_no
                                JOIN basic_workcenter c ON a.wc_cd = c.wc_cd
                                JOIN basic_item d ON a.itm_id = d.cCode
                                JOIN facility_management e ON c.wc_cd = e.wc_cd
                                WHERE 
                                	a.stat_bc = '200'
                                GROUP BY wo_no
                                ORDER BY wc_nm;");


            if (dt != null)
            {
                return DBMySQL.mDT2List<XMESREAL>(dt);
            }

            return null;
        }
    }

    /// <summary>
    /// MSSQL 쿼리
    /// </summary>
    public class FromMs
    {
        /// <summary>
        /// 설비정보 호출
        /// </summary>
        /// <param name="strWccd"></param>
        /// <returns></returns>
        public List<XPCEQUIP> GetEquipInfo(string strWccd)
        {
            // Only EQU_WcCd is set on the filter object passed to XPCEQUIP_GET; the other fields
            // stay at their defaults.
            XPCEQUIP _equ = new XPCEQUIP();
            _equ.EQU_WcCd = strWccd;
            return XProc.GetProc<XPCEQUIP>(eSP.XPCEQUIP_GET,_equ);
        }

        /// <summary>
        /// 사용자 정보 호출
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        public List<XPCSYSTEMUSER> GetSysUserInfo(string strName)
        {
            // Only SYS_Name is set on the filter object passed to XPCSYS_GET.
            XPCSYSTEMUSER _sy = new XPCSYSTEMUSER();
            _sy.SYS_Name = strName;
            return XProc.GetProc<XPCSYSTEMUSER>(eSP.XPCSYS_GET, _sy);
        }
        /// <summary>
        /// 라인정보
        /// </summary>
        /// <returns></returns>
        public List<XPCLINE> GetLineInfo()
        {
            // The value is read through Env into a 255-character buffer. The first three
            // characters are used as the line code; a shorter value is used whole.
            StringBuilder lineCode = new StringBuilder(255);
                                                                            //STR 저장 장소, INI 위치, 입력할 곳  순서
            Env.GetEnv("FACTORY", "wc_cd", lineCode); //공장코드 가져오기   
            
            XPCLINE _xpcLine = new XPCLINE();
            _xpcLine.LIN_Idx = 0;
            _xpcLine.LIN_Cd = lineCode.Length >= 3 ? lineCode.ToString().Substring(0, 3) : lineCode.ToString();
            // Returns what XPCLINE_GET gives for that code, with LIN_Idx fixed at 0.
            return XProc.GetProc<XPCLINE>(eSP.XPCLINE_GET, _xpcLine);
        }

        /// <summary>
        /// 비가동 사유
        /// </summary>
        /// <returns></returns>
        public List<XPCNONWORK> GetNonWorkInfo()
        {
            XPCNONWORK _nw = new XPCNONWORK();
            _nw.XNW_CD = "";
            // Only XNW_CD is set on the filter object before XPCNONWORK_GET runs.
            return XProc.GetProc<XPCNONWORK>(eSP.XPCNONWORK_GET, _nw);
        }

        /// <summary>
        /// 공통코드
        /// </summary>
        /// <param name="strCategory"></param>
        /// <returns></returns>
        public List<XPCCODE> GetCommonCd(string strCategory)
        {
            XPCCODE _com = new XPCCODE();
            _com.COM_Category = strCategory;
            // Only COM_Category is set before XPCCODE_GET runs, matching the category column
            // GetCommonCode copies from basic_code.
            return XProc.GetProc<XPCCODE>(eSP.XPCCODE_GET, _com);
        }

        /// <summary>
        /// SPC 측정값: 선택한 스펙의 start 일부터 end 일까지 (equIdx 0: 모든 설비)
        /// </summary>
        public List<XPCDATA_CHART> GetChartData(XPCSPEC spec, int equIdx, DateTime start, DateTime end)
        {
            // The spec supplies the model, item and spec indices; the equipment index and the
            // start and end times come from the arguments unchanged.
            XPCDATA_CHART _dat = new XPCDATA_CHART();
            _dat.EQU_Idx = equIdx;
            _dat.MDL_Idx = spec.MDL_Idx;
            _dat.ITM_Idx = spec.ITM_Idx;
            _dat.SPC_Idx = spec.SPC_Idx;
            _dat.Start_DateTime = start;
            _dat.End_DateTime = end;
            return XProc.GetProc<XPCDATA_CHART>(eSP.XPCDATA_TC_CHART_GET, _dat);
        }

        /// <summary>
        /// 공장코드
        /// </summary>
        /// <returns></returns>
        public List<XPCFACTORY> GetFactory()
        {
            XPCFACTORY _fa = new XPCFACTORY();
            _fa.FAC_Idx = 0;

            // FAC_Idx is 0 on the filter object, the same value GetFactoryInfo writes for every
            // factory row.
            return XProc.GetProc<XPCFACTORY>(eSP.XPCFACTORY_GET, _fa);
        }

        /// <summary>
        /// 불량 가져오기
        /// </summary>
        /// <param name="itm"></param>
        /// <returns></returns>
        public List<XPCBAD> GetBadInfo(XPCBAD itm)
        {
            // The caller's object is passed to XPCBAD_GET as the filter, as given.
            return XProc.GetProc<XPCBAD>(eSP.XPCBAD_GET, itm);
        }

        /// <summary>
        /// 불량 삭제
        /// </summary>
        /// <param name="strData"></param>
        public int DelBad(string strData,string strPwNo)
        {
            XPCBAD _bad = new XPCBAD();
            // strData goes into XBD_WoNo, so the delete call carries only the work order number
            // and the result number.
            _bad.XBD_WoNo = strData;
            _bad.XBD_PwNo = strPwNo;
            return XProc.SetProc<XPCBAD>(eSP.XPCBAD_DEL, _bad);
        }

        /// <summary>
        /// 불량등록
        /// </summary>
        /// <param name="strWoNo"></param>
        /// <param name="strDate"></param>
        /// <param name="strName"></param>
        /// <param name="strCode"></param>
        /// <param name="nQty"></param>
        /// <param name="strFacCd"></param>
        /// <param name="strWcCd"></param>
        /// <returns></returns>
        public int SetBad(string strWoNo, string strDate, string strName, string strCode, int nQty, string strFacCd, string strWcCd,string strPwNo)
        {
            XPCBAD _bad = new XPCBAD();
            _bad.XBD_WoNo = strWoNo;
            _bad.XBD_Date = strDate;
            _bad.XBD_Name = strName;
            _bad.XBD_Bc = strCode;
            _bad.XBD_Qty = nQty;
            _bad.XBD_FacCd = strFacCd;
            _bad.XBD_WcCd = strWcCd;
            _bad.XBD_PwNo = strPwNo;
            // All eight arguments are copied one to one into XPCBAD fields, and the procedure's
            // int result is returned.
            return XProc.SetProc<XPCBAD>(eSP.XPCBAD_SET, _bad);
        }

        /// <summary>
        /// 최종 불량 등록
        /// </summary>
        public int SetBadResult(string strWoNo, string strBc, string strBadNo, string strPwno)
        {
            XPCBAD _bad = new XPCBAD();
            _bad.XBD_WoNo = strWoNo;
            _bad.XBD_Bc = strBc;
            _bad.XBD_BadNo = strBadNo;
            _bad.XBD_PwNo = strPwno;
            // Work order, defect code, defect number and result number are the only fields set
            // before XPCBAD_SET_RESULT runs.
            return XProc.SetProc<XPCBAD>(eSP.XPCBAD_SET_RESULT, _bad);
        }

        /// <summary>
        /// 제조담당자
        /// </summary>
        /// <returns></returns>
        public List<XPCEMPLOYEE> GetProdPerson()
        {
            XPCEMPLOYEE _per = new XPCEMPLOYEE();
            // An employee object with no fields set is passed to XPCEMP_GET.
            return XProc.GetProc<XPCEMPLOYEE>(eSP.XPCEMP_GET, _per);
        }

        /// <summary>
        /// 비가동 삭제
        /// </summary>
        /// <param name="strData"></param>
        public int DelStop(string strData,string strPwNo)
        {
            XPCUNOPER _uo = new XPCUNOPER();
            // strData is stored as the work order number and travels with the result number to
            // XPCUNOPER_DEL.
            _uo.UOP_WoNo = strData;
            _uo.UOP_PwNo = strPwNo;
            return XProc.SetProc<XPCUNOPER>(eSP.XPCUNOPER_DEL, _uo);
        }

        /// <summary>
        /// 비가동 등록
        /// </summary>
        /// <param name="_unOper"></param>
        /// <returns></returns>
        public int SetStop(XPCUNOPER _unOper)
        {
            // The caller's object goes to XPCUNOPER_SET unchanged, and the procedure's int result
            // is returned.
            return XProc.SetProc<XPCUNOPER>(eSP.XPCUNOPER_SET, _unOper);
        }

        public int SetEquipUpdate(XPCEQUIP _equip)
        {
            // The caller's equipment object goes to XPCEQUIP_SET_UPDATE unchanged, and the
            // procedure's int result is returned.
            return XProc.SetProc<XPCEQUIP>(eSP.XPCEQUIP_SET_UPDATE, _equip);
        }

        /// <summary>
        /// 비가동사유 가져오기
        /// </summary>
        /// <param name="_unOper"></param>
        public List<XPCUNOPER> GetStop(XPCUNOPER _unOper)
        {
            // The caller's object is the filter for XPCUNOPER_GET, as given.
            return XProc.GetProc<XPCUNOPER>(eSP.XPCUNOPER_GET, _unOper);        
        }

        /// <summary>
        /// 비가동 결과 저장
        /// </summary>
        public int SetStopResult(int seqCd, string strStopNo,string strPwno,string strStCd)
        {
            XPCUNOPER _uo = new XPCUNOPER();
            _uo.UOP_SeqCd = seqCd;
            _uo.UOP_StopNo = strStopNo;
            _uo.UOP_PwNo = strPwno;
            _uo.UOP_StopCd = strStCd;
            // Sequence, stop number, result number and stop code are the only fields set before
            // XPCUNOPER_SET_RESULT runs.
            return XProc.SetProc<XPCUNOPER>(eSP.XPCUNOPER_SET_RESULT, _uo);
        }
    }

    /// <summary>
    /// Static, so one set of login values exists per process and every caller shares it. The values
    /// stay 0 or empty until assigned, and nothing here locks concurrent writes.
    /// </summary>
    public static class UserInfo
    {
        private static int _idx = 0;
        private static string _id = string.Empty;
        private static string _password = string.Empty;
        private static int _auth = 0;

        public static int Idx { get => _idx; set => _idx = value; }
        public static string ID { get => _id; set => _id = value; }
        public static string PWD { get => _password; set => _password = value; }
        public static int Auth { get => _auth; set => _auth = value; }
    }

    /// <summary>
    /// 불량 저장
    /// </summary>
    public class XMESBAD
    {
        public string bad_no { get; set; }
        public string bad_bc { get; set; }
        public int bad_qty { get; set; }
        public string pw_no { get; set; }
    }
}
