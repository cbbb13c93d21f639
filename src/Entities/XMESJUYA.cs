/*
 * Holds a cCode, an sName and an int iSeq that defaults to 0.
 */
namespace SOLMERIO.Entities
{
    public class XMESJUYA
    {
        public string cCode { get; set; }

        public string sName { get; set; }

        public int iSeq { get; set; }
    }
}
