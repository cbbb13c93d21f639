/*
 * Matches XMESITEM's string fields under ITM_ names except bUsable, adding an int ITM_Idx and
 * ITM_Memo; ITM_Enabled remains a string.
 */
namespace SOLMERIO.Entities
{
    public class XPCITEM
    {
        public int ITM_Idx { get; set; }

        public string ITM_sName { get; set; }

        public string ITM_cCode { get; set; }

        public string ITM_sCode { get; set; }

        public string ITM_cItemType { get; set; }

        public string ITM_sItemType { get; set; }

        public string ITM_FacCd { get; set; }

        public string ITM_WcCd { get; set; }

        public string ITM_Memo { get; set; }

        public string ITM_Enabled { get; set; }
    }
}
