using System;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight.Messaging;
using Xunit;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZarzadzanieHotelem.Tests
{
    /// <summary>
    /// The program's start as App does it: its initializer, and the first query creates and seeds the database.
    /// Recreate() drops it first, for a test that needs the seeded state and nothing else.
    /// </summary>
    public static class TestDatabase
    {
        /// <summary>
        /// Mono glue, not the program's: MVVM Light net40's RelayCommand names ICommand in PresentationCore (since
        /// .NET 4.5 it lives in System.dll), and its Messenger calls Dispatcher.BeginInvoke (not in Mono) unless its
        /// cleanup is marked as requested. Every test class starts here, before it runs a command.
        /// </summary>
        static TestDatabase()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => e.Name.StartsWith("PresentationCore,") ? typeof(System.Windows.Input.ICommand).Assembly : null;
            typeof(Messenger).GetField("_isCleanupRegistered", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Messenger.Default, true);
        }

        public static void Start()
        {
            Database.SetInitializer(new HotelDatabaseInitializer());
            using (var db = new HotelDbContext())
            {
                db.DokumentyTozsamosci.ToList();
            }
        }

        public static void Recreate()
        {
            using (var db = new HotelDbContext())
            {
                db.Database.Delete();
            }
            Start();
        }

        /// <summary>
        /// Stores a reservation as CreateReservationCommand does (it names a WPF type and can't run under Mono): the
        /// operation with status 1, its room rows and, for a guest given, his check-in in every room.
        /// </summary>
        public static int Rezerwuj(int gosc, DateTime od, int dni, decimal wycena, int? zameldowany, params int[] pokoje)
        {
            using (var db = new HotelDbContext())
            {
                var operacja = db.OperacjeHotelowe.Add(new OperacjaHotelowa { Dostepnosc = true, IdStatusOperacjiHotelowej = 1,
                    IdGoscHotelowy = gosc, DataRezerwacji = DateTime.Now, DataRozpoczeciaPobytu = od,
                    DataZakonczeniaPobytu = od.AddDays(dni - 1), IloscDni = dni, Wycena = wycena });
                foreach (int pokoj in pokoje)
                {
                    var operacjaPokoj = db.OperacjeHotelowe_Pokoje.Add(new OperacjaHotelowa_Pokoj { OperacjaHotelowa = operacja, IdPokoj = pokoj, Dostepnosc = true });
                    if (zameldowany != null)
                        db.Zameldowanie.Add(new Zameldowanie { Dostepnosc = true, IdGoscHotelowy = zameldowany, OperacjaHotelowa_Pokoj = operacjaPokoj });
                }
                db.SaveChanges();
                return operacja.IdOperacjaHotelowa;
            }
        }
    }
}
