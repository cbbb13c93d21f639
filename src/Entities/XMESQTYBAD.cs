/*
 * Ties a bad_bc string and an int bad_qty to pw_no, fac_cd and wc_cd strings.
 */
namespace SOLMERIO.Entities
{
    public class XMESQTYBAD
    {
        public string bad_bc { get; set; }

        public int bad_qty { get; set; }

        public string pw_no { get; set; }

        public string fac_cd { get; set; }

        public string wc_cd { get; set; }
    }
}
