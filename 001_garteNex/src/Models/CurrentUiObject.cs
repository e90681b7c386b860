/*
 * An observable list of ValueSetterUI items that raises collection-change events for bound views.
 */
using System.Collections.ObjectModel;

namespace garteNex.Models
{
    public class CurrentUiObject : ObservableCollection<ValueSetterUI>
    {
    }
}
