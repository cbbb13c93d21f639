/*
 * Joins MDL_ and ITM_ fields with SPC_ values: No and the names are strings, the indexes and
 * SPC_Number are ints, and five SPC_ values are floats.
 */
namespace SOLMERIO.Entities
{
    public class XPCSPEC
    {
        public string No { get; set; }

        public int SPC_Idx { get; set; }

        public int MDL_Idx { get; set; }

        public string MDL_Name { get; set; }

        public int ITM_Idx { get; set; }

        public string ITM_Name { get; set; }

        /// <summary>
        /// A string while SPC_Number is an int, so comparing the two needs a conversion.
        /// </summary>
        public string ITM_Number { get; set; }

        public string SPC_Name { get; set; }

        public int SPC_Number { get; set; }

        /// <summary>
        /// Float here, while XPCDATA_RCHART uses double for UCL, USL, LCL and LSL; copying across
        /// widens implicitly, but the reverse needs an explicit cast.
        /// </summary>
        public float SPC_Standard { get; set; }

        public float SPC_LCL { get; set; }

        public float SPC_UCL { get; set; }

        public float SPC_LSL { get; set; }

        public float SPC_USL { get; set; }

        public string SPC_Memo { get; set; }
    }
}
