/*
 * Holds the welcome title shown by the main view. The constructor asks the injected data service
 * for its data and copies the returned item's Title into WelcomeTitle, which raises a change
 * notification only when the text actually changes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model.EntitiesForView;

namespace ZarzadzanieHotelem.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        private readonly IDataService _dataService;

        public MainViewModel(IDataService dataService)
        {
            using (HotelDbContext db = new HotelDbContext())
            {
            }

            _dataService = dataService;
            _dataService.GetData(
                (item, error) =>
                {
                    // On error the callback returns without touching the title, so WelcomeTitle
                    // stays the empty string it was initialised with.
                    if (error != null)
                    {
                        return;
                    }

                    WelcomeTitle = item.Title;
                });


        }

        public const string WelcomeTitlePropertyName = "WelcomeTitle";

        private string _welcomeTitle = string.Empty;
        public string WelcomeTitle
        {
            get
            {
                return _welcomeTitle;
            }
            set
            {
                // Equal values return early so bound views are not notified needlessly.
                if (_welcomeTitle == value)
                {
                    return;
                }

                _welcomeTitle = value;
                RaisePropertyChanged(WelcomeTitlePropertyName);
            }
        }
    }
}
