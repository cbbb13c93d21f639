/*
 * Holds a category and its name, a cCode and sName pair, and an int iSeq that reads 0 when unset.
 */
namespace SOLMERIO.Entities
{
    public class XMESCODE
    {
        public string sCategory { get; set; }

        public string sCategoryName { get; set; }

        public string cCode { get; set; }

        public string sName { get; set; }

        public int iSeq { get; set; }
    }
}
