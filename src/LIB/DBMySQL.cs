/*
 * Runs SQL against a MySQL server using a connection string held in a static field, and maps
 * result rows onto objects by reflection. mDML, mScalar and mGetDS each open their own connection,
 * reset the shared error text, return null on failure and close the connection in a finally block,
 * so callers check for null and then read mGetLastError. mGetList chains mGetDS, mGetDT and
 * mDT2List. The stored-procedure helpers build their parameters from a model's public properties
 * through setProcParam or setProcParamOut.
 */
using MySql.Data.MySqlClient;

using System;

using System.Collections.Generic;
using System.Linq;

using System.Data;
using System.Security.Cryptography;

using System.Windows;
using System.Reflection;


namespace SOLMERIO.LIB
{
    public static class DBMySQL
    {
        /// <summary>
        /// Default connection string, used until setConnectString replaces it. Every query method
        /// reads this field at call time, so a change affects only later calls.
        /// </summary>
        public static string _mConString = @"Server=203.0.113.10;Port=53306;Database=SAMPLEDB;Uid=app_user;Pwd=<password>;allow user variables=true;";

        /// <summary>
        /// Text of the last caught exception. mDML, mScalar, mGetDS and mDT2List reset it to empty
        /// on entry, so it describes only the most recent of those calls. The stored-procedure
        /// methods never write it.
        /// </summary>
        private static string _mSqlErrorMsg;

        public static string mGetLastError()
        {
            return _mSqlErrorMsg;
        }

        /// <summary>
        /// Builds the new string first, then keeps the old one when all five parts are empty or
        /// null, since null concatenates as empty. Any single non-empty part replaces the whole
        /// string, even when the other parts are blank.
        /// </summary>
        public static void setConnectString(string host, string port, string user, string pwd, string db)
        {
            string tmpcon = $"Server={host};Port={port};Database={db};Uid={user};Pwd={pwd};allow user variables=true;";
            if ((host + port + user + pwd + db) == "")
            {
                return;
            }
            _mConString = tmpcon;
        }

        /// <summary>
        /// Creates an instance through the public parameterless constructor. For a type without
        /// one, GetConstructor returns null and Invoke throws; this is caught and becomes null,
        /// with the error text set.
        /// </summary>
        static object GetNewObject(Type t)
        {
            try
            {
                return t.GetConstructor(Type.EmptyTypes).Invoke(new object[] { });
            }
            catch (Exception ex)
            {
                _mSqlErrorMsg = ex.Message;
                return null;
            }
        }


        /// <summary>
        /// Generic form of the factory, so T needs a public parameterless constructor. On failure
        /// it returns default(T), which is null for a reference type.
        /// </summary>
        static T GetNewObject<T>()
        {
            try
            {
                return (T)typeof(T).GetConstructor(Type.EmptyTypes).Invoke(new object[] { });
            }
            catch (Exception ex)
            {
                _mSqlErrorMsg = ex.Message;
                return default(T);
            }
        }


        /// <summary>
        /// Executes a non-query statement and returns the affected-row count boxed as object. It
        /// returns null when the connection string is empty or anything throws.
        /// </summary>
        public static object mDML(string qry, bool isTran = false, string TranName = "")
        {
            if (_mConString == "")
            {
                return null;
            }

            MySqlConnection CON = new MySqlConnection();
            try
            {
                _mSqlErrorMsg = "";
                CON.ConnectionString = _mConString;
                CON.Open();

                MySqlCommand CMD = new MySqlCommand(qry, CON);
                object obj = null;

                // If the execute fails inside the transaction, obj stays null and the method
                // returns null. If the rollback itself also throws, the error text comes from the
                // rollback.
                if (isTran)
                {
                    MySqlTransaction tran = CON.BeginTransaction();
                    CMD.Transaction = tran;
                    try
                    {
                        obj = CMD.ExecuteNonQuery();
                        tran.Commit();

                    }
                    catch (Exception e)
                    {
                        try
                        {
                            _mSqlErrorMsg = e.Message;
                            tran.Rollback();
                        }
                        catch (Exception ex)
                        {
                            _mSqlErrorMsg = ex.Message;
                        }
                    }
                }
                else
                {
                    obj = CMD.ExecuteNonQuery();
                }


                return obj;
            }
            catch (Exception ex)
            {
                _mSqlErrorMsg = ex.Message;
                return null;
            }
            finally
            {
                // The connection goes back to the pool on failure as well.
                CON.Close();
            }
        }


        /// <summary>
        /// Returns the first column of the first row, or null when the connection string is empty
        /// or an exception is caught. Under ADO.NET, a query with no rows also gives null, and a
        /// SQL NULL comes back as DBNull.Value.
        /// </summary>
        public static object mScalar(string qry)
        {
            if (_mConString == "")
            {
                return null;
            }

            MySqlConnection CON = new MySqlConnection();
            try
            {
                _mSqlErrorMsg = "";
                CON.ConnectionString = _mConString;
                CON.Open();

                MySqlCommand CMD = new MySqlCommand(qry, CON);

                return CMD.ExecuteScalar();
            }
            catch (Exception ex)
            {
                _mSqlErrorMsg = ex.Message;
                return null;
            }
            finally
            {
                CON.Close();
            }
        }


        public static List<T> mGetList<T>(string qry)
        {
            // A failed query gives null and keeps its own error message.
            DataTable dt = mGetDT(qry);
            return dt == null ? null : mDT2List<T>(dt);
        }



        /// <summary>
        /// Maps each row to a new T. Every public property whose name is a column of the table and
        /// whose value is not DBNull is converted to the property type and assigned; other
        /// properties keep their constructor values. An exception in any row discards the whole
        /// list and returns null.
        /// </summary>
        public static List<T> mDT2List<T>(DataTable dt)
        {
            try
            {
                _mSqlErrorMsg = "";
                List<T> tmp = new List<T>();
                foreach (DataRow dr in dt.Rows)
                {
                    T obj = GetNewObject<T>();

                    foreach (PropertyInfo pi in obj.GetType().GetProperties())
                    {
                        string n = pi.Name;

                        if (dr.Table.Columns.IndexOf(n) > -1)
                        {
                            if (dr[n] != DBNull.Value)
                            {
                                Type t;
                                // For a generic property type such as int?, the first type
                                // argument is the conversion target, because Convert.ChangeType
                                // cannot convert to Nullable<int>. For example, a BIGINT value 5L
                                // going into an int? property becomes ChangeType(5L, typeof(int))
                                // = 5.
                                if (pi.PropertyType.GetGenericArguments().Count() > 0)
                                {
                                    t = pi.PropertyType.GetGenericArguments()[0];
                                }
                                else
                                {
                                    t = pi.PropertyType;
                                }

                                pi.SetValue(obj, Convert.ChangeType(dr[n], t), null);
                            }
                        }

                    }
                    tmp.Add(obj);

                }
                return tmp;
            }
            catch (Exception ex)
            {
                _mSqlErrorMsg = ex.Message;
                return null;
            }


        }


        /// <summary>
        /// Single-row variant with the same mapping. It returns a list with exactly one element, or
        /// null on any exception.
        /// </summary>
        public static List<T> mDT2List<T>(DataRow dr)
        {
            try
            {
                _mSqlErrorMsg = "";
                List<T> tmp = new List<T>();

                T obj = GetNewObject<T>();

                foreach (PropertyInfo pi in obj.GetType().GetProperties())
                {
                    string n = pi.Name;

                    if (dr.Table.Columns.IndexOf(n) > -1)
                    {
                        if (dr[n] != DBNull.Value)
                        {
                            Type t;
                            if (pi.PropertyType.GetGenericArguments().Count() > 0)
                            {
                                t = pi.PropertyType.GetGenericArguments()[0];
                            }
                            else
                            {
                                t = pi.PropertyType;
                            }

                            pi.SetValue(obj, Convert.ChangeType(dr[n], t), null);
                        }
                    }

                }
                tmp.Add(obj);

                return tmp;
            }
            catch (Exception ex)
            {
                _mSqlErrorMsg = ex.Message;
                return null;
            }
        }




        /// <summary>
        /// Fills a DataSet with one table per result set of the query. It returns null when the
        /// connection string is empty or an exception is caught.
        /// </summary>
        public static DataSet mGetDS(string qry)
        {
            if (_mConString == "")
            {
                return null;
            }

            MySqlConnection CON = new MySqlConnection();
            try
            {
                _mSqlErrorMsg = "";
                CON.ConnectionString = _mConString;
                CON.Open();
                MySqlDataAdapter ADPT = new MySqlDataAdapter(qry, CON);

                DataSet tmpds = new DataSet();

                ADPT.Fill(tmpds);

                return tmpds;
            }
            catch (Exception ex)
            {
                _mSqlErrorMsg = ex.Message;
                return null;
            }
            finally
            {
                CON.Close();
            }
        }


        /// <summary>
        /// Passes mGetDS's null through; otherwise it returns the first table only.
        /// </summary>
        public static DataTable mGetDT(string qry)
        {
            DataSet ds = mGetDS(qry);

            if (ds == null)
            {
                return null;
            }

            return ds.Tables[0];
        }

        /// <summary>
        /// Runs the stored procedure strCmd with one parameter per non-null public property of
        /// ModelField. It returns true on success, or false after showing a MySqlException in a
        /// message box. Other exception types propagate once the finally block closes the
        /// connection.
        /// </summary>
        public static bool CallProcedure(string strCmd, object ModelField)
        {
            MySqlConnection myConnection = new MySqlConnection();
            try
            {
                MySqlCommand cmd = new MySqlCommand();
                myConnection.ConnectionString = _mConString;

                myConnection.Open();//디비 연동하기

                cmd.Connection = myConnection;//내가 지정한 데이터 베이스랑 연동시키기

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = strCmd;//내가 지정한 프로시저로 등록

                List<MySqlParameter> listParam = setProcParam(ModelField);
                foreach (MySqlParameter param in listParam)
                {
                    // These two names get fixed types instead of the types inferred from the
                    // values: $p_wrk_dt is sent as a date and $p_worker_cnt as a 32-bit integer.
                    string paramName = param.ParameterName;
                    if (paramName == "$p_wrk_dt")
                    {
                        param.DbType = DbType.Date;
                    }
                    else if (paramName == "$p_worker_cnt")
                    {
                        param.DbType = DbType.Int32;
                    }
                    cmd.Parameters.Add(param);
                }

                // 스토어드 프로시저 실행
                cmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                MessageBox.Show("Error " + ex.Number + " has occurred : " + ex.Message
                    , "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            finally
            {
                myConnection.Close();
            }
            return true;
        }

        /// <summary>
        /// Runs the stored procedure through a data adapter and returns its first result table. It
        /// returns null when there is no result set or when a MySqlException is shown. Only
        /// ModelField's startDate property is passed, through setProcParamOut.
        /// </summary>
        public static DataTable CallProcedureCount(string strCmd, object ModelField)
        {
            MySqlConnection myConnection = new MySqlConnection();
            try
            {
                myConnection.ConnectionString = _mConString;

                myConnection.Open();

                var adpt = new MySqlDataAdapter(strCmd, myConnection);
                adpt.SelectCommand.CommandType = CommandType.StoredProcedure;
                foreach (MySqlParameter param in setProcParamOut(ModelField))
                {
                    adpt.SelectCommand.Parameters.Add(param);
                }

                DataSet tmpds = new DataSet();

                adpt.Fill(tmpds);

                if (tmpds != null)
                {
                    if (tmpds.Tables.Count == 0)
                    {
                        return null;
                    }

                    return tmpds.Tables[0];
                }


            }
            catch (MySqlException ex)
            {
                MessageBox.Show("Error" + ex.Number + "has occurred : " + ex.Message
                    , "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return null;
            }
            finally
            {
                myConnection.Close();
            }
            return null;
        }

        /// <summary>
        /// Each public property with a non-null value becomes a parameter named "$" plus the
        /// property name; null properties are left out rather than sent as NULL. A null model gives
        /// an empty list. For example, p_wrk_dt set and p_worker_cnt null yields only $p_wrk_dt.
        /// </summary>
        public static List<MySqlParameter> setProcParam(object model1)
        {
            List<MySqlParameter> tmpList = new List<MySqlParameter>();
            if(model1 != null)
            {
                foreach (PropertyInfo pi in model1.GetType().GetProperties())
                {
                    object FValue = pi.GetValue(model1, null);

                    if (FValue != null)
                    {
                        tmpList.Add(new MySqlParameter("$" + pi.Name, FValue));
                    }
                }
            }
            return tmpList;
        }

        /// <summary>
        /// Keeps only a non-null property named exactly startDate, with a case-sensitive match, so
        /// the list holds at most one parameter.
        /// </summary>
        public static List<MySqlParameter> setProcParamOut(object model1)
        {
            List<MySqlParameter> tmpList = new List<MySqlParameter>();
            if (model1 != null)
            {
                foreach (PropertyInfo pi in model1.GetType().GetProperties())
                {
                    object FValue = pi.GetValue(model1, null);

                    if (FValue != null && pi.Name == "startDate" )
                    {
                        tmpList.Add(new MySqlParameter("$" + pi.Name, FValue));
                    }
                }
            }
            return tmpList;
        }
    }
}
