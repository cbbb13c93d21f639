/*
 * Carries a string No, int PRC_Idx and LIN_Idx, and a LIN_Name string alongside PRC_Name,
 * PRC_Place and PRC_Memo.
 */
namespace SOLMERIO.Entities
{
    public class XPCPROCESS
    {
        public string No { get; set; }

        public int PRC_Idx { get; set; }

        public int LIN_Idx { get; set; }

        public string LIN_Name { get; set; }

        public string PRC_Name { get; set; }

        public string PRC_Place { get; set; }

        public string PRC_Memo { get; set; }
    }
}
