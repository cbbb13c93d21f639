/*
 * A wo_no string, a double wo_qty and three non-nullable DateTime fields, each DateTime.MinValue
 * until set.
 */
using System;

namespace SOLMERIO.Entities
{
    public class XPCMONITORING
    {
        public string wo_no { get; set; }

        public double wo_qty { get; set; }

        public DateTime cdt { get; set; }

        public DateTime sSDt { get; set; }

        public DateTime svdt { get; set; }
    }
}
