/*
 * Fills a new spreadsheet document with the records handed over by the chart screen: one header
 * row, then one row per record, shown beside ribbon buttons for save and print. The column list
 * drives header text, width and alignment. Its order must match the fixed column indices used for
 * the data rows.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Spreadsheet;
using DevExpress.Utils;
using SOLMERIO.Entities;
using SOLMERIO.LIB;
using DevExpress.Xpf.Core;

namespace SOLMERIO.Contents
{
    /// <summary>
    /// ucAnalysisRChart_ExportToExcel.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucAnalysisRChart_ExportToExcel : UserControl
    {
        /// <summary>
        /// This form only builds the empty spreadsheet control and writes no data.
        /// </summary>
        public ucAnalysisRChart_ExportToExcel()
        {
            InitializeComponent();
        }
        public ucAnalysisRChart_ExportToExcel(object obj)
        {
            InitializeComponent();
            try
            {
                // Anything other than a List<XPCDATA_RCHART> gives null here. The header is still
                // written, then ret.Count throws and the catch shows the failure message.
                var ret = obj as List<XPCDATA_RCHART>;

                List<ColumnOptions> cols = new List<ColumnOptions>()
                {
                    new ColumnOptions() { Cell = "A", Width = 10, Alignment = SpreadsheetHorizontalAlignment.Center, Text = "구간" },
                    new ColumnOptions() { Cell = "B", Width = 18, Alignment = SpreadsheetHorizontalAlignment.Center, Text = "구간 MIN 값" },
                    new ColumnOptions() { Cell = "C", Width = 18, Alignment = SpreadsheetHorizontalAlignment.Center, Text = "구간 MAX 값" },
                    new ColumnOptions() { Cell = "D", Width = 18, Alignment = SpreadsheetHorizontalAlignment.Center, Text = "구간 R 값" },
                    new ColumnOptions() { Cell = "E", Width = 18, Alignment = SpreadsheetHorizontalAlignment.Center, Text = "관리하한(LCL)" },
                    new ColumnOptions() { Cell = "F", Width = 18, Alignment = SpreadsheetHorizontalAlignment.Center, Text = "관리상한(UCL)" },
                    new ColumnOptions() { Cell = "G", Width = 18, Alignment = SpreadsheetHorizontalAlignment.Center, Text = "규격하한(LSL)" },
                    new ColumnOptions() { Cell = "H", Width = 18, Alignment = SpreadsheetHorizontalAlignment.Center, Text = "규격상한(USL)" },
                };

                // Creating a new document gives an empty active worksheet to write into.
                this._spreadsheetControl.CreateNewDocument();

                Worksheet wsheet = this._spreadsheetControl.ActiveWorksheet;
                var rows = wsheet.Rows;

                // The sheet name carries today's date, e.g. R-CPK-CHART_ followed by yyyy-MM-dd.
                wsheet.Name = $"R-CPK-CHART_{DateTime.Now.ToString("yyyy-MM-dd")}";
                wsheet.FreezeRows(0);

                string headerRange = $"{cols[0].Cell}1:{cols[cols.Count - 1].Cell}1";
                this._spreadsheetControl.Document.Range[headerRange].FillColor = DXColor.Yellow;

                // Header cells are addressed by list position, so entry i must describe column i.
                // Setting the width on a header cell sizes its whole column.
                for (int i = 0; i < cols.Count; i++)
                {
                    rows[0][i].SetValue(cols[i].Text);
                    rows[0][i].ColumnWidthInCharacters = cols[i].Width;
                    rows[0][i].Alignment.Horizontal = cols[i].Alignment;
                }

                // Record i lands on sheet row i+2 (e.g. the first record fills A2:H2), with values
                // in the same order as the headers. Only column A is centered.
                for (int i = 0; i < ret.Count; i++)
                {
                    rows[i + 1][0].SetValue(ret[i].Gugan);
                    rows[i + 1][1].SetValue(ret[i].Gugan_Min);
                    rows[i + 1][2].SetValue(ret[i].Gugan_Max);
                    rows[i + 1][3].SetValue(ret[i].Gugan_R);
                    rows[i + 1][4].SetValue(ret[i].LCL);
                    rows[i + 1][5].SetValue(ret[i].UCL);
                    rows[i + 1][6].SetValue(ret[i].LSL);
                    rows[i + 1][7].SetValue(ret[i].USL);

                    rows[i + 1][0].Alignment.Horizontal = SpreadsheetHorizontalAlignment.Center;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show($"Excel 내보기에 실패하였습니다.\nException:{ex.Message}");
            }
        }
    }
}
