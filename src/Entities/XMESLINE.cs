/*
 * Five string properties; use_yn is text, so callers compare its value rather than test a bool.
 */
namespace SOLMERIO.Entities
{
    public class XMESLINE
    {
        public string wc_cd { get; set; }

        public string wc_nm { get; set; }

        public string fac_cd { get; set; }

        public string prc_cd { get; set; }

        public string use_yn { get; set; }
    }
}
