using System.Data.Entity;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Threading;
using ZarzadzanieHotelem.Model.Database;

namespace ZarzadzanieHotelem
{
    public partial class App
    {
        #region CONSTRUCTOR

        static App()
        {
            DispatcherHelper.Initialize();

            Database.SetInitializer(new HotelDatabaseInitializer());
        }

        #endregion

        #region EVENTHANDLER

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            using (var db = new HotelDbContext())
            {
                var fetchedDocuments = db.DokumentyTozsamosci.ToList();
            }
        }

        #endregion
    }
}
