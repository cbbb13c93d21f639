/*
 * Groups a Cell string, an int Width, a Text string and a DevExpress spreadsheet horizontal
 * alignment, with no logic.
 */
using DevExpress.Spreadsheet;

namespace SOLMERIO.Contents
{
    public class ColumnOptions
    {
        public string Cell { get; set; }

        public int Width { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Reads as the enum's default value until assigned.
        /// </summary>
        public SpreadsheetHorizontalAlignment Alignment { get; set; }
    }
}
