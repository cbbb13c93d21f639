/*
 * Pairs a startDate string with an int CNT that reads 0 until assigned.
 */
namespace SOLMERIO.Entities
{
    public class XMESRESTCOUNT
    {
        public string startDate { get; set; }

        public int CNT { get; set; }
    }
}
