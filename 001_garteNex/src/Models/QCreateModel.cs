/*
 * One quick-create zone: a title, the width of its button list, and its buttons.
 */
using System.Collections.ObjectModel;

namespace garteNex.Models
{
    public class QCreateModel
    {
        public double ListWidth { get; set; }
        public string ZoneTitle { get; set; }
        public ObservableCollection<QCreateButton> TypeButtons { get; set; }
    }
}
