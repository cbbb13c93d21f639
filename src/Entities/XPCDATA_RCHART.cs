/*
 * Nine properties: No and Gugan are strings and the other seven are doubles.
 */
namespace SOLMERIO.Entities
{
    public class XPCDATA_RCHART
    {
        public string No { get; set; }

        public string Gugan { get; set; }

        public double Gugan_Min { get; set; }

        public double Gugan_Max { get; set; }

        /// <summary>
        /// Stored on its own; nothing here computes it from Gugan_Min and Gugan_Max or checks it
        /// against them.
        /// </summary>
        public double Gugan_R { get; set; }

        public double UCL { get; set; }

        public double USL { get; set; }

        public double LCL { get; set; }

        public double LSL { get; set; }
    }
}
