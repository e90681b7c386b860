/*
 * Carries a minimum, maximum and selected colour temperature as plain integers, with no checks
 * between them.
 */
namespace garteNex.Models
{
    public class CCTValues
    {
        public int minTemp { get; set; }
        public int maxTemp { get; set; }
        public int selTemp { get; set; }
    }
}
