/*
 * Checks two parts of the main window's model: MessageBoxZH broadcasting a Message over the
 * default MvvmLight messenger, and the hotel's own data form saving through its SaveCommand. Each
 * test instance starts the test database, registers itself to collect every Message into
 * komunikaty, and unregisters in Dispose, so the assertions see only what one test sent. The
 * form's view model is created, filled and saved only by reflection, through Dane and Zapisz. The
 * saving tests put the stored record back in finally blocks, so later tests find the database as
 * it was.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Xunit;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.ViewModel;

namespace ZarzadzanieHotelem.Tests
{
    /// <summary>Jobs 3 and 5: notifications, the hotel's own data.</summary>
    public class MainWindowTests : IDisposable
    {
        // ObiektHotelowyDaneViewModel is internal; under Mono naming an internal type of the app aborts the runtime (its
        // friend-assembly check stops at the app's WPF ThemeInfo attribute), so it is reached by reflection.
        private static readonly Type typ = typeof(DatabaseViewModel).Assembly
            .GetType("ZarzadzanieHotelem.ViewModel.DaneObiektuViewModel.ObiektHotelowyDaneViewModel");
        private readonly List<Message> komunikaty = new List<Message>();

        public MainWindowTests()
        {
            TestDatabase.Start();
            Messenger.Default.Register<Message>(this, m => komunikaty.Add(m));
        }

        public void Dispose()
        {
            Messenger.Default.Unregister(this);
        }

        /// <summary>
        /// A fresh view model reads the stored record anew, so a second instance is how a test
        /// checks what was saved; wlasciwosc, when given, must name a public string property.
        /// </summary>
        private static object Dane(string wlasciwosc = null, string wartosc = null)
        {
            var vm = Activator.CreateInstance(typ);
            if (wlasciwosc != null)
                typ.GetProperty(wlasciwosc).SetValue(vm, wartosc);
            return vm;
        }

        private static void Zapisz(object vm)
        {
            ((RelayCommand)typ.GetProperty("SaveCommand").GetValue(vm)).Execute(null);
        }

        [Fact]
        public void MessageBoxZHDoreczaTekstITyp()
        {
            MessageBoxZH.ShowMessageBox("Brak miejsca na kolejne okienka", TypeOfMessage.Danger);

            var m = Assert.Single(komunikaty);
            Assert.Equal("Brak miejsca na kolejne okienka", m.Text);
            Assert.Equal(TypeOfMessage.Danger, m.TypeMessage);
        }

        [Fact]
        public void ZapisanaNazwaObiektuWracaWNowymWidoku()
        {
            // Read before the change so that finally can restore the original name even when an
            // assertion fails.
            var stara = (string)typ.GetProperty("Nazwa").GetValue(Dane());
            try
            {
                Zapisz(Dane("Nazwa", "Hotel Pod Testem"));

                // The record already exists, so the save modifies it rather than adding one.
                Assert.Equal("Zmodyfikowano pomyślnie", Assert.Single(komunikaty).Text);
                Assert.Equal("Hotel Pod Testem", typ.GetProperty("Nazwa").GetValue(Dane()));
            }
            finally
            {
                Zapisz(Dane("Nazwa", stara));
            }
        }

        [Fact]
        public void BezRekorduPierwszyZapisDodajeKolejnyModyfikujeTenSam()
        {
            Model.Entities.DaneObiektu oryginal;
            using (var db = new HotelDbContext())
            {
                // AsNoTracking keeps this copy detached from the context, so it can be added again
                // through the cleanup context after all rows are removed.
                oryginal = db.DaneObiektu.AsNoTracking().First();
                db.DaneObiektu.RemoveRange(db.DaneObiektu);
                db.SaveChanges();
            }
            try
            {
                var vm = Dane("Nazwa", "Nowy hotel");
                Zapisz(vm);
                typ.GetProperty("Opis").SetValue(vm, "drugi zapis");
                Zapisz(vm);

// The first save into the empty table adds a row and the second save on the same view model
// modifies it; Single below shows that no second row was added.
Assert.Equal(new[] { "Zapisano pomyślnie", "Zmodyfikowano pomyślnie" }, komunikaty.Select(k => k.Text));
                using (var db = new HotelDbContext())
                    Assert.Equal("drugi zapis", db.DaneObiektu.Single().Opis);
            }
            finally
            {
                using (var db = new HotelDbContext())
                {
                    db.DaneObiektu.RemoveRange(db.DaneObiektu);
                    db.DaneObiektu.Add(oryginal);
                    db.SaveChanges();
                }
            }
        }
    }
}
