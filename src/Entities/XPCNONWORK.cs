/*
 * XMESNONWORK's four strings under XNW_ names, with no added behavior.
 */
namespace SOLMERIO.Entities
{
    public class XPCNONWORK
    {
        public string XNW_CD { get; set; }

        public string XNW_NM { get; set; }

        public string XNW_GRPCD { get; set; }

        public string XNW_CID { get; set; }
    }
}
