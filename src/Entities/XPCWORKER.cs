/*
 * Pairs pw_no and an int pw_sq with worker_id, worker_nm and an int worker_qty.
 */
namespace SOLMERIO.Entities
{
    public class XPCWORKER
    {
        public string pw_no { get; set; }

        public int pw_sq { get; set; }

        public string worker_id { get; set; }

        public string worker_nm { get; set; }

        public int worker_qty { get; set; }
    }
}
