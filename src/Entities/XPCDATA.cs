/*
 * Holds an int DAT_Idx, DAT_Type and DAT_IP strings, an int DAT_Number, a double DAT_Value, four
 * int DAT_LED fields and an optional start time.
 */
using System;

namespace SOLMERIO.Entities
{
    public class XPCDATA
    {
        public int DAT_Idx { get; set; }

        public string DAT_Type { get; set; }

        public string DAT_IP { get; set; }

        public int DAT_Number { get; set; }

        public double DAT_Value { get; set; }

        public int DAT_LED1 { get; set; }

        public int DAT_LED2 { get; set; }

        public int DAT_LED3 { get; set; }

        public int DAT_LED4 { get; set; }

        /// <summary>
        /// Nullable, so an unset time stays null rather than DateTime.MinValue; read .Value only
        /// after checking HasValue.
        /// </summary>
        public DateTime? DAT_StartDT { get; set; }
    }
}
