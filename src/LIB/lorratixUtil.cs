/*
 * Formats dates as text and computes a block check character over a byte frame.
 */
using System;
using System.IO.Ports;
using System.Timers;
using System.Windows;

namespace SOLMERIO.LIB
{
    public class lorratixUtil
    {
        public string lorratixDate(string strDate)
        {
            // Parses with Convert.ToDateTime under the current culture. An unparsable string
            // throws FormatException, and the time part is dropped.
            return Convert.ToDateTime(strDate).ToString("yyyy-MM-dd");
        }

        public string lorratixDate(DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd");
        }

        public string lorratixDateTime(string strDate)
        {
            return Convert.ToDateTime(strDate).ToString("yyyy-MM-dd HH:mm");
        }

        public string lorratixDateTime(DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd HH:mm");
        }

        public Byte GetBCC(Byte[] inputStream)
        {
            Byte bcc = 0;
            if (inputStream != null)
            {
                //STX를 제외한 BCC
                if (inputStream.Length > 0)
                {
                    // XORs every byte from index 1 on. For example, {0x02, 0x31, 0x32} gives 0x31
                    // ^ 0x32 = 0x03, and a null, empty or one-byte array gives 0.
                    for (int i = 1; i < inputStream.Length; i++)
                    {
                        bcc ^= inputStream[i];
                    }
                }
            }
            return bcc;
        }
    }

}
