/*
 * Same string fields as XMESFACTORY under FAC_ names, with an added int FAC_Idx.
 */
namespace SOLMERIO.Entities
{
    public class XPCFACTORY
    {
        public int FAC_Idx { get; set; }

        public string FAC_Cd { get; set; }

        public string FAC_Name { get; set; }

        public string FAC_BsCd { get; set; }

        public string FAC_CoCd { get; set; }

        public string FAC_Cid { get; set; }
    }
}
