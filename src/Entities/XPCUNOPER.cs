/*
 * Fifteen UOP_ properties; UOP_SeqCd and UOP_StopMin are ints and the rest are strings, including
 * UOP_StartDt, UOP_EndDt and UOP_StopDt.
 */
namespace SOLMERIO.Entities
{
    public class XPCUNOPER
    {
        public int UOP_SeqCd { get; set; }

        public string UOP_WoNo { get; set; }

        public string UOP_StopCd { get; set; }

        public string UOP_StopCdName { get; set; }

        public string UOP_StopNo { get; set; }

        public string UOP_StartDt { get; set; }

        public string UOP_EndDt { get; set; }

        /// <summary>
        /// Set independently; this class never computes it from UOP_StartDt and UOP_EndDt.
        /// </summary>
        public int UOP_StopMin { get; set; }

        public string UOP_PwNo { get; set; }

        public string UOP_FacCd { get; set; }

        public string UOP_WcCd { get; set; }

        public string UOP_StopDt { get; set; }

        public string UOP_DnBc { get; set; }

        public string UOP_FaNo { get; set; }

        public string UOP_RegID { get; set; }
    }
}
