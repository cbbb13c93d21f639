/*
 * Five string properties with no logic; each stays null until assigned.
 */
namespace SOLMERIO.Entities
{
    public class XMESFACTORY
    {
        public string fac_cd { get; set; }

        public string fac_nm { get; set; }

        public string bs_cd { get; set; }

        public string co_cd { get; set; }

        public string cid { get; set; }
    }
}
