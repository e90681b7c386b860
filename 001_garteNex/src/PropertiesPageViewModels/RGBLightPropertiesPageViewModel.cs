/*
 * Declares an empty view-model class with no members or behaviour of its own.
 */
namespace garteNex.PropertiesPageViewModels
{
    public class RGBLightPropertiesPageViewModel
    {
    }
}
