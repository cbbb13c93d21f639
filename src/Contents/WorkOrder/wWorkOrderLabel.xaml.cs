/*
 * A label-printing window. It lists production lines in cb_PartName, loads the chosen line's item
 * codes into cb_Item, and sends one fixed label layout as text commands over the serial port
 * stored under PRINT_SETTING/PORT. Print count, lot number and quantity start from values saved
 * under PRINT_SETTING and are changed through the touch pad. After a successful print they are
 * written back, so the next window opens with the last values used. The settings window edits the
 * stored port.
 */
using DevExpress.Xpf.Core;
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows;
using System.IO.Ports;
using System.Threading;

using SOLMERIO.Entities;
using SOLMERIO.LIB;
using SOLMERIO.Controller;

namespace SOLMERIO.Contents.WorkOrder
{
    /// <summary>
    /// wWorkOrderLabel.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class wWorkOrderLabel : DXWindow
    {
        /// <summary>
        /// The port is read from the stored setting on every access, so a port saved in the
        /// settings dialog takes effect without reopening this window. An unset key gives an empty
        /// string, which SendMsg_click treats as no port.
        /// </summary>
        private string _sComPort
        {
            get
            {
                StringBuilder sbData = new StringBuilder(255);
                Env.GetEnv("PRINT_SETTING", "PORT", sbData);
                return sbData.ToString();
            }
        }

        /// <summary>
        /// One SerialPort instance is reused for every print. SendMsg_click names it, opens it and
        /// closes it for each job.
        /// </summary>
        private SerialPort Serial = new SerialPort();
        private FromMs _fms = new FromMs();
        /// <summary>
        /// g_strLine and g_strItem come from GetItem, and g_strDay is fixed in the constructor. The
        /// other three mirror the touch-pad labels and are copied from them when printing.
        /// </summary>
        private string g_strLine;
        private string g_strItem;
        private string g_strLot;
        private string g_strDay;
        private string g_strQty;
        private string g_strPrintCount;

        public wWorkOrderLabel()
        {
            InitializeComponent();
            GetInfo();

            // This needs GetInfo to have loaded at least one line. With none, SelectedItem is null
            // and ToString throws here.
            GetItem(cb_PartName.SelectedItem.ToString());

            // The date is fixed as six digits, two each for year, month and day, when the window
            // opens. A window left open past midnight keeps printing the earlier day.
            lbDay.Content = DateTime.Now.ToString("yyMMdd");
            g_strDay = lbDay.Content.ToString();

            StringBuilder sbData = new StringBuilder(255);
            Env.GetEnv("PRINT_SETTING", "PrintCount", sbData);
            // A key not stored yet reads as "", which takes the fallback values 10, 123456789
            // and 25.
            if (sbData.ToString() != "")
            {
                g_strPrintCount = sbData.ToString();
                tePrintCount.Content = g_strPrintCount;
            }
            else
            {
                g_strPrintCount = "10";
                tePrintCount.Content = g_strPrintCount;
            }
            Env.GetEnv("PRINT_SETTING", "PrintLotNum", sbData);
            if (sbData.ToString() != "")
            {
                g_strLot = sbData.ToString();
                teLotNo.Content = g_strLot;
            }
            else
            {
                g_strLot = "123456789";
                teLotNo.Content = g_strLot;
            }
            Env.GetEnv("PRINT_SETTING", "PrintQty", sbData);
            if (sbData.ToString() != "")
            {
                g_strQty = sbData.ToString();
                teQt.Content = g_strQty;
            }
            else
            {
                g_strQty = "25";
                teQt.Content = g_strQty;
            }


        }
        private void btnPrintCount_Click(object sender, RoutedEventArgs e)
        {
            // Touch-pad input only replaces the label text. SendMsg_click copies it into
            // g_strPrintCount, and it is stored only after a print.
            tePrintCount.Content = TouchPadControl.GetValue().ToString();
        }

        private void btnteQt_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            teQt.Content = TouchPadControl.GetValue().ToString();
            
        }

        private void btnteLotNo_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            teLotNo.Content = TouchPadControl.GetValue().ToString();
        }

        private void SendMsg_click(object sender, RoutedEventArgs e)
        {
            // Copying from the labels here picks up any touch-pad edits made since the window
            // opened.
            g_strPrintCount = tePrintCount.Content.ToString();
            g_strQty = teQt.Content.ToString();
            g_strLot = teLotNo.Content.ToString();

            try
            {
                // Only emptiness is checked, and the print count is not part of the test. A line
                // with no item codes leaves g_strItem empty, so the warning shows and nothing is
                // sent.
                if (g_strLine != "" && g_strItem != "" && g_strQty != "" && g_strDay != "" && g_strLot != "")
                {


                    if (_sComPort == "")
                    {
                        DXMessageBox.Show("포트 설정이 되어 있지 않습니다 .", "알림", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                    else
                    {

                        // PortName is assigned before the open check; the port is closed after
                        // every job, also a failed one, so it is not open here.
                        Serial.PortName = _sComPort;

                        if (!Serial.IsOpen)
                        {
                            Serial.Open();
                        }
                        // Each command is written with its CR LF in front. The stream therefore
                        // starts with an empty line, and the final PRINT command has no line
                        // ending after it.
                        Serial.Write("\r\nSIZE 70 mm,40 mm");  // mm단위로 라벨 사이즈를 정합니다.
                        Serial.Write("\r\nGAP 3 mm,0 mm");    // 라벨의 위치도 mm단위로 조절합니다.
                        Serial.Write("\r\nDIRECTION 1");
                        Serial.Write("\r\nFORMFEED");
                        Serial.Write("\r\nCLS");  // 현재 출력버퍼에 있는 데이터를 전부 지웁니다.

                        Serial.Write("\r\nBOX 50,130,500,60,2,0");
                        Serial.Write("\r\nBOX 50,190,500,60,2,0");
                        Serial.Write("\r\nBOX 50,250,500,60,2,0");
                        Serial.Write("\r\nBOX 50,315,500,60,2,0");
                        Serial.Write("\r\nBOX 230,315,500,60,2,0");

                        Serial.Write("\r\nTEXT 65,85,\"3\",0,1,1,\"Part Name\"");
                        Serial.Write("\r\nTEXT 65,150,\"3\",0,1,1,\"Part No.\"");
                        Serial.Write("\r\nTEXT 65,210,\"3\",0,1,1,\"Quantity\"");
                        Serial.Write("\r\nTEXT 65,272,\"3\",0,1,1,\"LOT No.\"");

                        // Each value is placed at x 250, beside its caption at x 65 on the same y
                        // position: 85, 150 and 210.
                        Serial.Write("\r\nTEXT 250,85,\"3\",0,1,1,\"" + g_strLine + "\"");
                        Serial.Write("\r\nTEXT 250,150,\"3\",0,1,1,\"" + g_strItem + "\"");
                        Serial.Write("\r\nTEXT 250,210,\"3\",0,1,1,\"" + g_strQty + "\"");

                        // The lot and the day share the last row at y 262 and 288 with font
                        // argument "2", and the day is prefixed with a slash.
                        Serial.Write("\r\nTEXT 250,262,\"2\",0,1,1,\"" + g_strLot + "#000\"");
                        Serial.Write("\r\nTEXT 250,288,\"2\",0,1,1,\"/" + g_strDay + "\"");

                        Thread.Sleep(100);
                        // PRINT 1,N prints N copies of the label, so a print count of 10 gives ten
                        // labels, and nothing more is printed.
                        Serial.Write("\r\nPRINT 1," + g_strPrintCount);  // 인쇄매수를 1로 지정했으므로 PRINT 1,
                        //                            // Labelmanager에서 1*5로 입력하면  PRINT 1,5 5매가 출력됩니다.
                        // Closing after each job frees the port for the settings dialog's test
                        // print.
                        Serial.Close();

                        // These values are saved only after the write succeeds. An exception
                        // earlier in the job skips all three calls and keeps the values stored
                        // before.
                        Env.SetEnv("PRINT_SETTING", "PrintCount", g_strPrintCount);
                        Env.SetEnv("PRINT_SETTING", "PrintLotNum", g_strLot);
                        Env.SetEnv("PRINT_SETTING", "PrintQty", g_strQty);
                    }
                }
                else
                {
                    DXMessageBox.Show("정확한 정보를 기입하세요");
                }

            }
            catch (Exception ex)
            {
                /* Other Exception */

                DXMessageBox.Show("ERROR: " + ex.Message + "\nType: " + ex.GetType().ToString(), "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // This covers the paths where an exception skipped the Close above, such as a
                // failed Open or Write.
                if (Serial.IsOpen) Serial.Close();
            }
        }

        private void GetInfo()
        {
            // A null list leaves cb_PartName as it was. An empty list clears it and sets index 0
            // with no items.
            List<XPCLINE> lstItem = _fms.GetLineInfo();
            if (lstItem != null)
            {
                if (cb_PartName.Items.Count > 0)
                {
                    cb_PartName.Items.Clear();
                }
                foreach (XPCLINE item in lstItem)
                {
                    cb_PartName.Items.Add(item.LIN_Name);
                }
                cb_PartName.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Sets g_strLine to the chosen line name and refills cb_Item with that line's item codes,
        /// selecting the first one; with no rows, or a first row without a code, g_strItem is empty.
        /// </summary>
        private void GetItem(string strName)
        {
            
            XPCITEM itemFilter = new XPCITEM();
            itemFilter.ITM_Idx = 0;
            itemFilter.ITM_sName = strName;
            // g_strLine is set before the query, so it holds the new line name even when the query
            // returns null.
            g_strLine = strName;

            List<XPCITEM> lstItem = XProc.GetProc<XPCITEM>(eSP.XPCITEM_GET, itemFilter);
           
            
            if (lstItem != null)
            {
                if (cb_Item.Items.Count > 0)
                {
                    cb_Item.Items.Clear();
                }
                foreach (XPCITEM item in lstItem)
                {
                    cb_Item.Items.Add(item.ITM_sCode);
                }
                cb_Item.SelectedIndex = 0;
                g_strItem = cb_Item.SelectedItem?.ToString() ?? string.Empty;
            }
            else
            {
                cb_Item.Items.Clear();
                g_strItem = string.Empty;
            }
        }

       
        private void Setting_click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Window window = new wWorkOrderLabel_Setting();
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            window.ShowDialog();
        }

        private void cb_PartName_SelectedIndexChanged(object sender, RoutedEventArgs e) 
        {
            // Each change of line rebuilds cb_Item and resets g_strItem to that line's first code.
            GetItem(cb_PartName.SelectedItem.ToString());
                
        }
    }
}
