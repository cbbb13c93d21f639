/*
 * Builds a new spreadsheet from a list of SPCList histogram rows, so the user can save or print it
 * from the ribbon. Row 1 holds the seven yellow column headers with set widths and centering. Each
 * list entry then fills one row below it, in the same column order.
 */
using DevExpress.Spreadsheet;
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace SOLMERIO.Contents
{
    /// <summary>
    /// ucAnalysisCPKChart_ExportToExcel.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucAnalysisCPKChart_ExportToExcel : UserControl
    {
        /// <summary>
        /// Leaves the spreadsheet as the control creates it, with no rows written.
        /// </summary>
        public ucAnalysisCPKChart_ExportToExcel()
        {
            InitializeComponent();
        }

        public ucAnalysisCPKChart_ExportToExcel(object obj)
        {
            InitializeComponent();

            try
            {
                // Any argument that is not a List<SPCList> gives null here, so list.Count later
                // throws and the catch shows the failure message.
                var list = obj as List<SPCList>;
                // The entries map by position to sheet columns 0 to 6. Their Cell letters are used
                // only to build the header range.
                var options = new List<ColumnOptions>
                {
                    new ColumnOptions{ Cell="A", Width=10, Alignment=SpreadsheetHorizontalAlignment.Center, Text="구간" },
                    new ColumnOptions{ Cell="B", Width=18, Alignment=SpreadsheetHorizontalAlignment.Center, Text="구간 시작" },
                    new ColumnOptions{ Cell="C", Width=18, Alignment=SpreadsheetHorizontalAlignment.Center, Text="중간 값" },
                    new ColumnOptions{ Cell="D", Width=18, Alignment=SpreadsheetHorizontalAlignment.Center, Text="구간 끝" },
                    new ColumnOptions{ Cell="E", Width=18, Alignment=SpreadsheetHorizontalAlignment.Center, Text="정규분포" },
                    new ColumnOptions{ Cell="F", Width=18, Alignment=SpreadsheetHorizontalAlignment.Center, Text="구간 도수" },
                    new ColumnOptions{ Cell="G", Width=18, Alignment=SpreadsheetHorizontalAlignment.Center, Text="구간 도수 백분율" },
                };

                // 엑셀 시트 생성
                _spreadsheetControl.CreateNewDocument();
                
                Worksheet worksheet = _spreadsheetControl.ActiveWorksheet;
                RowCollection rows = worksheet.Rows;

                // The sheet name carries today's date, for example SPC-CPK-CHART_ followed by
                // yyyy-MM-dd.
                worksheet.Name = $"SPC-CPK-CHART_{DateTime.Now.ToString("yyyy-MM-dd")}";
                worksheet.FreezeRows(0);

                // worksheet header title color
                var headerRange = $"{options[0].Cell}1:{options[options.Count - 1].Cell}1";
                // With the first and last letters being A and G, the range is "A1:G1", so exactly
                // the seven header cells are filled yellow.
                _spreadsheetControl.Document.Range[headerRange].FillColor = DevExpress.Utils.DXColor.Yellow;

                for (int c = 0; c < options.Count; ++c)
                {
                    rows[0][c].SetValue(options[c].Text);
                    // This sets the width of the header cell's whole column, measured in
                    // characters.
                    rows[0][c].ColumnWidthInCharacters = options[c].Width;
                    rows[0][c].Alignment.Horizontal = options[c].Alignment;
                }

                // Data starts at row index 1, one below the header. Each column index matches the
                // option at that position.
                for (int r = 0; r < list.Count; ++r)
                {
                    rows[r + 1][0].SetValue(list[r].No);
                    rows[r + 1][1].SetValue(list[r].GuganBegin);
                    rows[r + 1][2].SetValue(list[r].GuganCenter);
                    rows[r + 1][3].SetValue(list[r].GuganEnd);
                    rows[r + 1][4].SetValue(list[r].NormalDist);
                    rows[r + 1][5].SetValue(list[r].HistoCnt);
                    rows[r + 1][6].SetValue(list[r].HistoPer);

                    // Only the bin label column is centered. The numeric columns keep the default
                    // alignment.
                    rows[r + 1][0].Alignment.Horizontal = SpreadsheetHorizontalAlignment.Center;
                }
            }
            catch (Exception ex)
            {
                // Rows written before the failure stay in the sheet.
                DXMessageBox.Show($"Excel 내보기에 실패하였습니다.\nException:{ex.Message}");
            }
        }
    }
}
