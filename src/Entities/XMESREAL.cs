/*
 * Four strings (fac_cd, wc_nm, sName, wc_cd), three int quantities and start_dt, which is a string
 * rather than a DateTime.
 */
namespace SOLMERIO.Entities
{
    public class XMESREAL
    {
        public string fac_cd { get; set; }

        public string wc_nm { get; set; }

        public string sName { get; set; }

        public string wc_cd { get; set; }

        public int wo_qty { get; set; }

        public int rem_qty { get; set; }

        public int prd_qty { get; set; }

        public string start_dt { get; set; }
    }
}
