/*
 * A string No beside an int MDL_Idx, with name and memo strings.
 */
namespace SOLMERIO.Entities
{
    public class XPCMODEL
    {
        public string No { get; set; }

        public int MDL_Idx { get; set; }

        public string MDL_Name { get; set; }

        public string MDL_Memo { get; set; }
    }
}
