/*
 * Ten XBD_ properties; XBD_Qty is the only int, and the rest, XBD_Date included, are strings.
 */
namespace SOLMERIO.Entities
{
    public class XPCBAD
    {
        public string XBD_WoNo { get; set; }

        public string XBD_Date { get; set; }

        public string XBD_Type { get; set; }

        public string XBD_Bc { get; set; }

        public string XBD_Name { get; set; }

        /// <summary>
        /// Reads 0 until assigned.
        /// </summary>
        public int XBD_Qty { get; set; }

        public string XBD_BadNo { get; set; }

        public string XBD_PwNo { get; set; }

        public string XBD_FacCd { get; set; }

        public string XBD_WcCd { get; set; }
    }
}
