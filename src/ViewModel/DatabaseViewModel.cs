/*
 * Gives each derived view model its own HotelDbContext, which is created at construction and
 * disposed in Cleanup before the base cleanup runs.
 */
using GalaSoft.MvvmLight;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.ViewModel
{
    public class DatabaseViewModel : ViewModelBase
    {
        protected Model.Database.HotelDbContext db;

        public DatabaseViewModel()
        {
            this.db = new Model.Database.HotelDbContext();
        }

        public override void Cleanup()
        {
            db.Dispose();
            base.Cleanup();
        }
    }
}
