/*
 * Builds one OutputArtOscModel for each output port of the current driver, as reported by the
 * ArtNetManager singleton. Outputs are numbered from 1, and each starts with the message "O/C" and
 * no warning.
 */
using System.Collections.ObjectModel;

using garteNex.Models;
using garteNex.Managers;

namespace garteNex.ViewModels
{
    public class DriverArtOscRespViewModel : BaseViewModel
    {
        /// <summary>
        /// The backing field is static, so every instance shares one list and each new instance
        /// replaces it.
        /// </summary>
        public static ObservableCollection<OutputArtOscModel> _ArtOscOutputList;

        public ObservableCollection<OutputArtOscModel> ArtOscOutputList
        {
            get => _ArtOscOutputList;
            set
            {
                if (Equals(ArtOscOutputList, value))
                {
                    return;
                }

                _ArtOscOutputList = value;
                OnPropertyChanged("ArtOscOutputList");
            }
        }

        public DriverArtOscRespViewModel()
        {
            ArtNetManager ArtNetManager = ArtNetManager.GetInstance();

            _ArtOscOutputList = new ObservableCollection<OutputArtOscModel>();

            // Example: a port count of 4 gives outputs 1 to 4, and a count of 0 leaves the list
            // empty.
            for (int i = 1; i <= ArtNetManager.currentDriver.devicePH.OutputPortCount; i++)
            {
                ArtOscOutputList.Add(new OutputArtOscModel {Message = "O/C", OutputNo = i, OutputWarning = false });
            }
        }
    }
}
