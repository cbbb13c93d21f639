/*
 * Has the same category, code, name and sequence shape as XMESCODE under COM_ names, plus an int
 * COM_Idx.
 */
namespace SOLMERIO.Entities
{
    public class XPCCODE
    {
        public int COM_Idx { get; set; }

        public string COM_Category { get; set; }

        public string COM_CategoryName { get; set; }

        public string COM_Code { get; set; }

        public string COM_CodeName { get; set; }

        public int COM_iSeq { get; set; }
    }
}
