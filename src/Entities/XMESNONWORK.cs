/*
 * Four string properties, stop_cd, stop_nm, grp1_cd and cid, without behavior.
 */
namespace SOLMERIO.Entities
{
    public class XMESNONWORK
    {
        public string stop_cd { get; set; }

        public string stop_nm { get; set; }

        public string grp1_cd { get; set; }

        public string cid { get; set; }
    }
}
