/*
 * Carries two string date fields, four int counts and a DAYNAME string as settable properties with
 * no behavior.
 */
namespace SOLMERIO.Entities
{
    public class XMESCHART_MONTH
    {
        public string sdate { get; set; }

        public string sday { get; set; }

        public int tCnt { get; set; }

        public int pCnt { get; set; }

        public int oCnt { get; set; }

        public int bCnt { get; set; }

        public string DAYNAME { get; set; }
    }
}
