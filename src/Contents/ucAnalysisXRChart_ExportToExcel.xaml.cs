/*
 * Builds a new spreadsheet document in the hosted SpreadsheetControl from the X and R lists handed
 * over by the chart screen, one sheet each. Each sheet gets a yellow three-column header row, as in
 * the screen's grids, and then one row per entry. The ribbon buttons, bound in markup to
 * SpreadsheetUICommand, then act on that document for save, open and print. The header definitions
 * in _header1 supply labels, widths and alignment for both passes. Any exception while building is
 * shown in a message box, and whatever was already written remains.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Spreadsheet;
using DevExpress.Utils;

namespace SOLMERIO.Contents
{
    /// <summary>
    /// ucAnalysisXRChart_ExportToExcel.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucAnalysisXRChart_ExportToExcel : UserControl
    {
        /// <summary>
        /// Only loads the markup, so the spreadsheet stays empty.
        /// </summary>
        public ucAnalysisXRChart_ExportToExcel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// xRows and rRows must be List&lt;XRList&gt;, the X and R grids' rows; anything else casts to
        /// null, and the first Count access throws into the catch below.
        /// </summary>
        public ucAnalysisXRChart_ExportToExcel(object xRows, object rRows)
        {
            InitializeComponent();

            try
            {
                List<XRList> listX = xRows as List<XRList>;

                // Each entry pairs a column letter with a width in characters, centred alignment
                // and a header label. List order must match the cell indexes the data loops use,
                // A=0 through C=2.
                List<ColumnOptions> _header1 = new List<ColumnOptions>() { new ColumnOptions() { Cell = "A", Width = 10, Alignment = SpreadsheetHorizontalAlignment.Center, Text = "No" }
                                                                        , new ColumnOptions() { Cell = "B", Width = 18, Alignment = SpreadsheetHorizontalAlignment.Center, Text = "구간" }
                                                                        , new ColumnOptions() { Cell = "C", Width = 18, Alignment = SpreadsheetHorizontalAlignment.Center, Text = "값" } };

                // CreateNewDocument replaces any current content, so ActiveWorksheet below is the
                // new document's first sheet.
                _spreadsheetControl.CreateNewDocument();

                Worksheet _worksheet = _spreadsheetControl.ActiveWorksheet;
                RowCollection _row = _worksheet.Rows;

                // The sheet name ends in the current date in yyyy-MM-dd form.
                _worksheet.Name = string.Format("SPC-X Bar-CHART_{0}", DateTime.Now.ToString("yyyy-MM-dd"));
                // Freezes the first row so the header stays visible while scrolling.
                _worksheet.FreezeRows(0);

                // The address is built from the first and last header letters, giving A1:C1, so
                // adding a column to _header1 widens the yellow band with it.
                string headerRange = _header1[0].Cell + "1" + ":" + _header1[_header1.Count - 1].Cell + "1";
                _spreadsheetControl.Document.Range[headerRange].FillColor = DXColor.Yellow;

                for (int i = 0; i < _header1.Count; i++)
                {
                    // Row 0 is the header. Setting ColumnWidthInCharacters through a cell resizes
                    // its whole column.
                    _row[0][i].SetValue(_header1[i].Text);
                    _row[0][i].ColumnWidthInCharacters = _header1[i].Width;
                    _row[0][i].Alignment.Horizontal = _header1[i].Alignment;
                }

                // Data starts at row index 1, under the header, and each entry fills columns A to
                // C in header order.
                for (int i = 0; i < listX.Count; i++)
                {
                    _row[i + 1][0].SetValue(listX[i].No);
                    _row[i + 1][1].SetValue(listX[i].Argument);
                    _row[i + 1][2].SetValue(listX[i].Value);
                }

                List<XRList> listR = rRows as List<XRList>;

                // The R pass goes to a second sheet, so the X data stay on the first.
                Worksheet _worksheet2 = _spreadsheetControl.Document.Worksheets.Add();
                RowCollection _row2 = _worksheet2.Rows;

                _worksheet2.Name = string.Format("SPC-R-CHART_{0}", DateTime.Now.ToString("yyyy-MM-dd"));
                _worksheet2.FreezeRows(0);

                string headerRange2 = _header1[0].Cell + "1" + ":" + _header1[_header1.Count - 1].Cell + "1";
                _worksheet2.Range[headerRange2].FillColor = DXColor.Yellow;

                for (int i = 0; i < _header1.Count; i++)
                {
                    _row2[0][i].SetValue(_header1[i].Text);
                    _row2[0][i].ColumnWidthInCharacters = _header1[i].Width;
                    _row2[0][i].Alignment.Horizontal = _header1[i].Alignment;
                }

                for (int i = 0; i < listR.Count; i++)
                {
                    _row2[i + 1][0].SetValue(listR[i].No);
                    _row2[i + 1][1].SetValue(listR[i].Argument);
                    _row2[i + 1][2].SetValue(listR[i].Value);
                }
            }
            catch(Exception ex)
            {
                // The exception is caught inside the constructor, so the caller still gets the
                // control and opens its window with the partly filled sheet.
                DXMessageBox.Show(string.Format("Excel 내보기에 실패하였습니다.\nException:{0}", ex.Message));
            }
        }
    }
}
