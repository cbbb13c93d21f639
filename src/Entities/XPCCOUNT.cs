/*
 * Holds DAT_IP and IOT_Code strings and an int count; DAT_StartDT is a non-nullable DateTime, so
 * it reads DateTime.MinValue when unset.
 */
using System;

namespace SOLMERIO.Entities
{
    public class XPCCOUNT
    {
        public string DAT_IP { get; set; }

        public string IOT_Code { get; set; }

        public int count { get; set; }

        public DateTime DAT_StartDT { get; set; }
    }
}
