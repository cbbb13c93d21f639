/*
 * Shows one work order as a tile: the constructor fills the line, item, ordered, produced and
 * remaining quantities and the production rate from an XMESREAL. Unless the line name contains
 * "조립", it then calls Refresh. Refresh replaces the produced count and the rate with a count read
 * through a stored procedure, multiplied by the item's cavity value from basic_item.
 */
using SOLMERIO.Entities;
using SOLMERIO.LIB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SOLMERIO.Contents.Monitoring
{
    /// <summary>
    /// ucMonitorItem.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucMonitorItem : UserControl
    {
        /// <summary>
        /// Only the XMESREAL constructor sets this field, and Refresh reads it; after the
        /// parameterless constructor, Refresh fails inside its catch and changes nothing.
        /// </summary>
        XMESREAL _item;
        public ucMonitorItem()
        {
            InitializeComponent();
        }

        public ucMonitorItem(XMESREAL item)
        {
            InitializeComponent();
            _item = item;
            lbLine.Content = item.wc_nm.ToString();
            lbItem.Content = item.sName.ToString();
            // The format #,##0 groups thousands, so 12345 shows as 12,345.
            lbOCount.Content = string.Format("{0:#,##0}", item.wo_qty);
            lbPCount.Content = string.Format("{0:#,##0}", item.prd_qty);
            lbRCount.Content = string.Format("{0:#,##0}", item.rem_qty);
            // An order of 0 shows a rate of 0 %.
            lbPRate.Content = (item.wo_qty == 0 ? 0 : Math.Round((Convert.ToDouble(item.prd_qty) / Convert.ToDouble(item.wo_qty)) * 100, 1)) + " %";

            if (!lbLine.Content.ToString().Contains("조립"))
            {
                Refresh();
            }
        }

        public void Refresh()
        {
            try
            {
                //실적수량 조회
                XPCCOUNT condPC = new XPCCOUNT() { DAT_IP = "", IOT_Code = _item.wc_cd, DAT_StartDT = DateTime.Parse(_item.start_dt) };//iot
                List<XPCCOUNT> prodCounts = XProc.GetProc<XPCCOUNT>(eSP.XPCDATA_GET, condPC);
                // With no count rows, the labels keep the values taken from the order record.
                if (prodCounts == null || prodCounts.Count == 0) { return; }

                var dtCavity = DBMySQL.mGetDT("SELECT * FROM basic_item WHERE sName = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(_item.sName) + "' AND bUsable = 1");
                int cavityCount = 1;
                if (dtCavity != null)
                {
                    var rst = DBMySQL.mDT2List<XMESCAVITY>(dtCavity);
                    // Only the first matching row is read, and a cvt of 0 counts as 1.
                    if (rst.Count > 0) { if (rst[0].cvt == 0) { cavityCount = 1; } else { cavityCount = rst[0].cvt; } }
                }

                // For example, a count of 250 with a cvt of 4 shows 1,000; against an order of
                // 1,600, the rate below is 62.5 %.
                lbPCount.Content = string.Format("{0:#,##0}", prodCounts[0].count * cavityCount);
                lbPRate.Content = (_item.wo_qty == 0 ? 0 : Math.Round((Convert.ToDouble(prodCounts[0].count * cavityCount) / Convert.ToDouble(_item.wo_qty)) * 100, 1)) + " %";
            }
            catch { }
        }
    }
}
