/*
 * Keeps pw_no and wo_no strings beside four int quantity counts, with no checks between the
 * counts.
 */
namespace SOLMERIO.Entities
{
    public class XMESGETPRODUCTRESULT
    {
        public string pw_no { get; set; }

        public int wo_qty { get; set; }

        public int prd_qty { get; set; }

        public int ok_qty { get; set; }

        public int bad_qty { get; set; }

        public string wo_no { get; set; }
    }
}
