/*
 * Holds a group list, which is null until assigned, plus position values; intPosition can be set
 * only inside the assembly.
 */
using System.Collections.Generic;

namespace garteNex.Models
{
    public class OCCPropertiesModel : PropertyModel
    {
        public List<int> group { get; set; }
        public int byteIndex { get; set; }
        public byte position { get; set; }
        public int intPosition { get; internal set; }
    }
}
