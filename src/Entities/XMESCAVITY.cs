/*
 * A plain data holder with a single integer property, cvt.
 */
namespace SOLMERIO.Entities
{
    public class XMESCAVITY
    {
        public int cvt { get; set; }
    }
}
