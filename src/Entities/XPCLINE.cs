/*
 * An int LIN_Idx plus five strings; compared with XMESLINE it adds LIN_Memo and has no use_yn.
 */
namespace SOLMERIO.Entities
{
    public class XPCLINE
    {
        public int LIN_Idx { get; set; }

        public string LIN_Cd { get; set; }

        public string LIN_Name { get; set; }

        public string LIN_FacCd { get; set; }

        public string LIN_PrcCd { get; set; }

        public string LIN_Memo { get; set; }
    }
}
