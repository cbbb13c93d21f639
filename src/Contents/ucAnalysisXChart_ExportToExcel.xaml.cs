/*
 * Builds the export sheet in memory from a list of chart measurements. A yellow header row of
 * eleven columns comes from a ColumnOptions table, and each measurement then fills one row: its
 * number, its date, the standard, control and spec limits, and two measurements, each followed by
 * its judgment. All of this happens in the list constructor, so the sheet is filled before the
 * hosting window is shown. The parameterless constructor only builds the ribbon and an empty
 * spreadsheet.
 */
using DevExpress.Spreadsheet;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using SOLMERIO.Entities;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace SOLMERIO.Contents
{
    /// <summary>
    /// ucAnalysisXChart_ExportToExcel.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucAnalysisXChart_ExportToExcel : UserControl
    {
        public ucAnalysisXChart_ExportToExcel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The argument is cast to List&lt;XPCDATA_CHART&gt;; for any other type the list is null.
        /// The header is written first, so the list's Count then throws in the body loop, leaving a
        /// header-only sheet and showing the error message.
        /// </summary>
        public ucAnalysisXChart_ExportToExcel(object obj)
        {
            InitializeComponent();

            try
            {
                List<XPCDATA_CHART> list = obj as List<XPCDATA_CHART>;

                // A column's position in this list is also its zero-based cell index below (A=0
                // through K=10), so its order must match the body's cell indexes.
                List<ColumnOptions> columnOptions = new List<ColumnOptions>()
                {
                    new ColumnOptions() { Cell = "A",    Width = 10,     Alignment = SpreadsheetHorizontalAlignment.Center, Text = "번호" },
                    new ColumnOptions() { Cell = "B",    Width = 15,     Alignment = SpreadsheetHorizontalAlignment.Center, Text = "날짜" },
                    new ColumnOptions() { Cell = "C",    Width = 15,     Alignment = SpreadsheetHorizontalAlignment.Center, Text = "기준값" },
                    new ColumnOptions() { Cell = "D",    Width = 15,     Alignment = SpreadsheetHorizontalAlignment.Center, Text = "관리하한" },
                    new ColumnOptions() { Cell = "E",    Width = 15,     Alignment = SpreadsheetHorizontalAlignment.Center, Text = "관리상한" },
                    new ColumnOptions() { Cell = "F",    Width = 15,     Alignment = SpreadsheetHorizontalAlignment.Center, Text = "규격하한" },
                    new ColumnOptions() { Cell = "G",    Width = 15,     Alignment = SpreadsheetHorizontalAlignment.Center, Text = "규격상한" },
                    new ColumnOptions() { Cell = "H",    Width = 15,     Alignment = SpreadsheetHorizontalAlignment.Center, Text = "1차 측정 데이터"}, 
                    new ColumnOptions() { Cell = "I",    Width = 12,     Alignment = SpreadsheetHorizontalAlignment.Center, Text = "1차 판정" },
                    new ColumnOptions() { Cell = "J",    Width = 15,     Alignment = SpreadsheetHorizontalAlignment.Center, Text = "2차 측정 데이터"}, 
                    new ColumnOptions() { Cell = "K",    Width = 12,     Alignment = SpreadsheetHorizontalAlignment.Center, Text = "2차 판정" },
                };

                // A new document is created, so the active worksheet is a blank sheet with nothing
                // left from earlier content.
                _spreadsheetControl.CreateNewDocument();
                Worksheet workSheet = _spreadsheetControl.ActiveWorksheet;
                RowCollection rows = workSheet.Rows;

                // The sheet name ends with today's date in yyyy-MM-dd form.
                workSheet.Name = $"SPC-X-CHART_{DateTime.Now.ToString("yyyy-MM-dd")}";
                // Freezing at offset 0 keeps the header row in view while scrolling.
                workSheet.FreezeRows(0);

                // The range is built from the first and last column letters, giving "A1:K1", so
                // the yellow fill follows the table if a column is appended.
                string headerRange = $"{columnOptions[0].Cell}1:{columnOptions[columnOptions.Count - 1].Cell}1";
                _spreadsheetControl.Document.Range[headerRange].FillColor = DXColor.Yellow;

                // 헤더 구성
                for (int i = 0; i < columnOptions.Count; i++)
                {
                    rows[0][i].SetValue(columnOptions[i].Text);
                    // Setting the width on a header cell sizes its whole column, so body cells
                    // need no width of their own.
                    rows[0][i].ColumnWidthInCharacters = columnOptions[i].Width;
                    rows[0][i].Alignment.Horizontal = columnOptions[i].Alignment;
                }

                // 본문 구성

                for (int i = 0; i < list.Count; i++)
                {
                    // Body data starts at row index 1, right under the header, so list[i] lands in
                    // sheet row i + 2.
                    rows[i + 1][0].SetValue(list[i].No);
                    rows[i + 1][1].SetValue(list[i].DAT_CreateDT);
                    rows[i + 1][2].SetValue(list[i].SPC_Standard);
                    rows[i + 1][3].SetValue(list[i].SPC_LCL);
                    rows[i + 1][4].SetValue(list[i].SPC_UCL);
                    rows[i + 1][5].SetValue(list[i].SPC_LSL);
                    rows[i + 1][6].SetValue(list[i].SPC_USL);
                    rows[i + 1][7].SetValue(list[i].DAT_Value1);
                    rows[i + 1][8].SetValue(list[i].DAT_NGOK1);
                    rows[i + 1][9].SetValue(list[i].DAT_Value2);
                    rows[i + 1][10].SetValue(list[i].DAT_NGOK2);

                    // Numbers go left, dates and both judgment columns are centered; the numeric
                    // value columns keep the default alignment.
                    rows[i + 1][0].Alignment.Horizontal = SpreadsheetHorizontalAlignment.Left;
                    rows[i + 1][1].Alignment.Horizontal = SpreadsheetHorizontalAlignment.Center;
                    rows[i + 1][8].Alignment.Horizontal = SpreadsheetHorizontalAlignment.Center;
                    rows[i + 1][10].Alignment.Horizontal = SpreadsheetHorizontalAlignment.Center;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show($"Excel 내보기에 실패하였습니다.\nException:{ex.Message}");
            }
        }
    }
}
