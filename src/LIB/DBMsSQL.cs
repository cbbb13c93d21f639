/*
 * Runs SQL Server stored procedures whose parameters come from the public properties of up to two
 * objects, and maps result tables back onto typed lists. mProcDS connects with the shared
 * _mConString, builds parameters with setProcParam, fills a DataSet and then reads the output
 * parameters @sVal and @TotalQuery; mProcDT keeps only the first table. mDT2List copies columns
 * into new T instances by property name. Failures are caught, not thrown: they return null and
 * leave the exception text in _mSqlErrorMsg, which mProcDS and mDT2List clear when they start.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;

namespace SOLMERIO.LIB
{
    public static class DBMsSQL
    {
        /// <summary>
        /// Shared by every caller because the class is static, so it holds only the most recent
        /// failure.
        /// </summary>
        public static string _mSqlErrorMsg;
        public static string _mConString = "Password=YOUR_PASSWORD; Persist Security Info=True;User ID=sa;Initial Catalog=TMPOP_SOLMERIO;Data Source=192.168.0.201,1433";

        /// <summary>
        /// The check is on the concatenation, so the current string is replaced unless all five
        /// parts are empty; with only IP given, the new string has an empty password, user and
        /// database.
        /// </summary>
        public static void setConString(string Password, string UserID, string Database, string IP, string Port)
        {
            string _tmpConString = String.Format("Password={0}; Persist Security Info=True;User ID={1};Initial Catalog={2};Data Source={3},{4}", Password, UserID, Database, IP, Port);

            if (Password + UserID + Database + IP + Port != "")
            {
                _mConString = _tmpConString;
            }
        }

        /// <summary>
        /// Null means either that mProcDS failed or that the procedure returned no result set;
        /// strError and TotalQuery are filled as in mProcDS.
        /// </summary>
        public static DataTable mProcDT(eSP procedure, object ModelField, object CommonField, ref string strError,ref int? TotalQuery)
        {
            DataSet _ds = mProcDS(procedure, ModelField, CommonField, ref strError,ref TotalQuery);

            if(_ds == null)
            {
                return null;
            }

            if (_ds.Tables.Count == 0)
            {
                return null;
            }

            return _ds.Tables[0];
        }

        public static DataSet mProcDS(eSP procedure, object ModelField, object CommonField, ref string strError,ref int? TotalQuery)
        {
            // Declared outside the try so the finally block can close it whatever step fails.
            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection();
            try
            {
                _mSqlErrorMsg = "";
                conn.ConnectionString = _mConString;

                conn.Open();

                System.Data.SqlClient.SqlDataAdapter adapterData = new System.Data.SqlClient.SqlDataAdapter(procedure.ToString(), conn);

                adapterData.SelectCommand.CommandType = CommandType.StoredProcedure;

                List<System.Data.SqlClient.SqlParameter> paramList = setProcParam(ModelField, CommonField);

                foreach (System.Data.SqlClient.SqlParameter _param in paramList)
                {
                    adapterData.SelectCommand.Parameters.Add(_param);
                }

                DataSet dataset = new DataSet();

                // Output parameter values are available only after Fill completes, which is why
                // both are read after this line.
                adapterData.Fill(dataset);

                // Every procedure called here must declare @sVal and @TotalQuery as outputs,
                // because setProcParam always adds them, and must assign @TotalQuery: an unset
                // output comes back as DBNull, which Convert.ToInt32 rejects, so the catch returns
                // null after a successful fill.
                strError = adapterData.SelectCommand.Parameters["@sVal"].Value.ToString();

                var querySum = adapterData.SelectCommand.Parameters["@TotalQuery"].Value;
                TotalQuery = Convert.ToInt32(querySum);

                return dataset;
            }
            catch (Exception ex)
            {
                // On failure TotalQuery keeps the value the caller passed in.
                strError = "Exception :" + ex.Message;
                _mSqlErrorMsg = "Exception :"+ ex.Message;
                return null;
            }
            finally
            {
                // The connection goes back to the pool on failure as well.
                conn.Close();
            }
        }


        public static List<System.Data.SqlClient.SqlParameter> setProcParam(object model1, object model2 = null)
        {
            List<System.Data.SqlClient.SqlParameter> rList = new List<System.Data.SqlClient.SqlParameter>();

            if (model1 != null)
            {
                foreach (PropertyInfo prop in model1.GetType().GetProperties())
                {
                    object propValue = prop.GetValue(model1, null);
                    if (propValue != null)
                    {
                        rList.Add(new System.Data.SqlClient.SqlParameter("@" + prop.Name, propValue));
                    }
                }
            }

            if (model2 != null)
            {
                foreach (PropertyInfo prop in model2.GetType().GetProperties())
                {
                    object propValue = prop.GetValue(model2, null);
                    if (propValue != null)
                    {
                        rList.Add(new System.Data.SqlClient.SqlParameter("@" + prop.Name, propValue));
                    }
                }
            }

            var totalQueryParam = new System.Data.SqlClient.SqlParameter("@TotalQuery",SqlDbType.Int);
            totalQueryParam.Direction = ParameterDirection.Output;

            
            System.Data.SqlClient.SqlParameter sValParam = new System.Data.SqlClient.SqlParameter("@sVal", SqlDbType.VarChar, 200);
            sValParam.Direction = ParameterDirection.Output;

            rList.Add(totalQueryParam);
            rList.Add(sValParam);

            return rList;
        }

        private static T GetNewObject<T>()
        {
            try
            {
                // If T has no public parameterless constructor, GetConstructor returns null and
                // Invoke throws, so default(T) comes back and mDT2List then fails on it.
                return (T)typeof(T).GetConstructor(new Type[] { }).Invoke(new object[] { });
            }
            catch (Exception ex)
            {
                _mSqlErrorMsg = "Exception :" + ex.Message;
                return default(T);
            }
        }

        /// <summary>
        /// Properties without a matching column and cells holding DBNull keep the constructed
        /// value. For a generic type such as int?, the conversion targets the first type argument,
        /// int, so a decimal 3 becomes 3. Any failure, including a null dt or an unconvertible
        /// value, returns null rather than a partial list.
        /// </summary>
        public static List<T> mDT2List<T>(DataTable dt)
        {
            try
            {
                _mSqlErrorMsg = "";
                List<T> rList = new List<T>();

                foreach (DataRow dr in dt.Rows)
                {
                    T s = GetNewObject<T>();

                    foreach (PropertyInfo prop in s.GetType().GetProperties())
                    {
                        string PropName = prop.Name;

                        if (dr.Table.Columns.IndexOf(PropName) > -1)
                        {
                            if (dr[PropName] != DBNull.Value)
                            {
                                Type pType;

                                if (prop.PropertyType.GetGenericArguments().Count() > 0)
                                {
                                    pType = prop.PropertyType.GetGenericArguments()[0];
                                }
                                else
                                {
                                    pType = prop.PropertyType;
                                }

                                prop.SetValue(s, Convert.ChangeType(dr[PropName], pType), null);
                            }
                        }
                    }
                    rList.Add(s);
                }

                return rList;
            }
            catch (Exception ex)
            {
                _mSqlErrorMsg = "Exception :" + ex.Message;
                return null;
            }
        }
    }
}
