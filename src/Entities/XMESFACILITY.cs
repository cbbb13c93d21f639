/*
 * Flat set of fifteen settable properties, each a string except buy_amp, an int. The _dt fields
 * are plain strings, so nothing here checks their format or allows date arithmetic without
 * parsing.
 */
namespace SOLMERIO.Entities
{
    public class XMESFACILITY
    {
        public string fa_no { get; set; }
        public string fa_nm { get; set; }
        public string fa_bc { get; set; }
        public string fa_grp1_cd { get; set; }
        public string fa_grp2_cd { get; set; }
        public string set_dt { get; set; }
        public string out_dt { get; set; }
        public string maker { get; set; }
        public string make_dt { get; set; }
        public string chk_dept { get; set; }
        public string chk_emp { get; set; }
        /// <summary>
        /// The only numeric member; it reads 0 until assigned.
        /// </summary>
        public int buy_amp { get; set; }
        public string fac_cd { get; set; }
        public string wc_cd { get; set; }
        public string rmks { get; set; }
    }
}
