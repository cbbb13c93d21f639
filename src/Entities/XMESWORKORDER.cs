/*
 * Flat holder of twenty-six settable properties. Only bUsable, ent_sq, wo_qty and rem_qty are
 * ints; every other field, including wo_dt, cdt, mdt, end_dt_as_time, sSDt and sEDt, is a string,
 * so any date comparison needs a parse first.
 */
namespace SOLMERIO.Entities
{
    public class XMESWORKORDER
    {
        /// <summary>
        /// An int here, whereas XMESITEM keeps its bUsable as a string, so code moving values
        /// between the two must convert.
        /// </summary>
        public int bUsable { get; set; }

        public string wo_no { get; set; }

        public string wo_dt { get; set; }

        public string fac_cd { get; set; }

        public string wc_cd { get; set; }

        public string dn_bc { get; set; }

        public int ent_sq { get; set; }

        public string itm_id { get; set; }

        public int wo_qty { get; set; }

        public int rem_qty { get; set; }

        public string stat_bc { get; set; }

        public string rmk { get; set; }

        public string cid { get; set; }

        public string cdt { get; set; }

        public string mid { get; set; }

        public string mdt { get; set; }

        public string end_dt_as_time { get; set; }

        public string sOrder_Id { get; set; }

        public string sUserLotNo { get; set; }

        public string sName { get; set; }

        public string sItmCode { get; set; }

        public string sWorkCenter { get; set; }

        public string sItmName { get; set; }

        public string sPwNo { get; set; }

        public string sSDt { get; set; }

        public string sEDt { get; set; }
    }
}
