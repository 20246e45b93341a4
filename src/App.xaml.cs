/*
 * Sets up global services in the static constructor, then forces the database to be created or
 * checked once at startup. It also handles clicks inside windows so that the clicked window is
 * brought to the front through its view model.
 */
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
            // Sets up MVVM Light's UI-thread dispatcher once, before any window is created.
            DispatcherHelper.Initialize();

            Database.SetInitializer(new HotelDatabaseInitializer());
        }

        #endregion

        #region EVENTHANDLER

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Entity Framework runs the registered initializer on the first query against the
            // context, so this query makes it run at startup.
            using (var db = new HotelDbContext())
            {
                var fetchedDocuments = db.DokumentyTozsamosci.ToList();
            }
        }

        /// <summary>
        /// Kliknięcie w dowolnym miejscu okna IOkno (IOknoStyle) ustawia je na pierwszym planie.
        /// </summary>
        private void IOkno_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var okno = ((FrameworkElement)sender).DataContext as ViewModel.SmallWindowBaseViewModel;
            // A DataContext that is not a SmallWindowBaseViewModel gives null, and the click is
            // then ignored.
            if (okno != null)
                okno.SetActiveCommand.Execute(null);
        }

        #endregion
    }
}
