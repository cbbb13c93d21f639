/*
 * Five string properties with no validation or behavior; each is null until assigned.
 */
namespace SOLMERIO.Entities
{
    public class XMESSYSTEMUSER
    {
        public string cUsr { get; set; }

        public string sUsr { get; set; }

        public string sPWD { get; set; }

        public string co_cd { get; set; }

        public string fac_cd { get; set; }
    }
}
