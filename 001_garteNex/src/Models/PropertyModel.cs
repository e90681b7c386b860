/*
 * Empty base class for property models such as the presence and RGB light settings.
 */
namespace garteNex.Models
{
    public class PropertyModel
    {
    }
}
