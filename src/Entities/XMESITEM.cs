/*
 * Nine string properties. bEnabled and bUsable are strings, not bool, so any test on them compares
 * text rather than a boolean.
 */
namespace SOLMERIO.Entities
{
    public class XMESITEM
    {
        public string bEnabled { get; set; }

        public string cCode { get; set; }

        public string sCode { get; set; }

        public string sName { get; set; }

        public string cItemType { get; set; }

        public string sItemType { get; set; }

        public string fac_cd { get; set; }

        public string wc_cd { get; set; }

        public string bUsable { get; set; }
    }
}
