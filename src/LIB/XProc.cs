/*
 * Wraps stored-procedure calls made through DBMsSQL.mProcDT, chosen by an eSP value and an item.
 * GetProc returns mapped rows, while SetProc and DelProc return 1 or 0 depending on whether an out
 * message came back. Each call passes a fresh Common and an empty message and zero error by
 * reference. Exceptions are shown in a DevExpress message box and become null or 0.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace SOLMERIO.LIB
{
    public static class XProc
    {
        public static List<T> GetProc<T>(eSP esp, T item)
        {
            try
            {
                int? err = 0;
                string outMessage = String.Empty;
                Common com = new Common();
                var dt = DBMsSQL.mProcDT(esp, item, com, ref outMessage, ref err);
                if (dt == null)
                {
                    return null;
                }

                // A missing table and an empty table both give null, so a caller cannot tell a
                // failure from zero rows.
                if (dt.Rows.Count > 0)
                    return DBMsSQL.mDT2List<T>(dt);
                return null;
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("EXCEPTION:" + ex.Message,
                             "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                return null;
            }
        }

        public static int SetProc<T>(eSP esp, T item)
        {
            try
            {
                int? err = 0;
                string outMessage = String.Empty;
                Common com = new Common();
                var dt = DBMsSQL.mProcDT(esp, item, com, ref outMessage, ref err);
                // Any non-empty out message counts as failure and is shown to the user; the
                // returned table is not looked at.
                if (outMessage != "")
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show(outMessage,
                   "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                    return 0;
                }
                else
                {
                    return 1;
                }

            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("EXCEPTION:" + ex.Message,
                    "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                return 0;
            }
        }

        public static int DelProc<T>(eSP esp, T item)
        {
            try
            {
                int? err = 0;
                string outMessage = String.Empty;
                Common com = new Common();
                var dt = DBMsSQL.mProcDT(esp, item, com, ref outMessage, ref err);
                // Uses the same test as SetProc, but a failure returns 0 without showing the
                // message.
                if (outMessage != "")
                {
                    return 0;
                }
                else
                {
                    return 1;
                }

            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("EXCEPTION:" + ex.Message,
                    "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                return 0;
            }
        }
    }

    public class Common
    {
        public string TotalQuery { get; set; }
        public string sVal { get; set; }
    }

}
