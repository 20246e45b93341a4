using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model.EntitiesForView;
using ZarzadzanieHotelem.Model.Logic;
using ZarzadzanieHotelem.Model.TypesForView;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.Tests
{
    /// <summary>
    /// Job 24 as far as it runs under Mono: the price of a stay and the free-room and guest choices.
    /// The reservation, search, status and settlement view models hold MVVM Light RelayCommand fields
    /// (ICommand referenced from PresentationCore) and ReservationToDrawInCalendar holds a WPF Visual,
    /// so those classes cannot load here. Calling an internal method of the app from IL crashes Mono's
    /// test host (the app's ThemeInfo attribute cannot be read when InternalsVisibleTo is checked), so
    /// the internal logic classes are called through reflection.
    /// </summary>
    public class RezerwacjeTests
    {
        private static bool utworzono;
        // far from today, so other jobs (plan of today, calendar) never see these stays
        private static readonly DateTime Dzien = DateTime.Today.AddDays(400);

        public RezerwacjeTests()
        {
            if (!utworzono) { TestDatabase.Recreate(); utworzono = true; }
            else TestDatabase.Start();
        }

        private static object Wywolaj(Type typ, object[] argumentyKonstruktora, string metoda, params object[] argumenty)
        {
            object obiekt = Activator.CreateInstance(typ, argumentyKonstruktora);
            return typ.GetMethod(metoda).Invoke(obiekt, argumenty);
        }

        private static decimal Koszt(int dni, DateTime dataRezerwacji, params int[] pokoje)
        {
            return (decimal)Wywolaj(typeof(RozliczeniaLogic), new object[] { dni, dataRezerwacji }, "ObliczKosztPobytu", pokoje.ToList());
        }

        private static List<int> WolnePokoje(DateTime od, int dni)
        {
            ReservationLocator.ActualRezervation = new TimePeroid { StartDate = od, Days = dni };
            return ((List<PokojForView>)Wywolaj(typeof(RoomLogic), new object[0], "getFreeRoomsInDatePeroid")).Select(p => p.Id).ToList();
        }

        [Fact]
        public void CenaPobytuZAktualnegoCennikaAHistorycznaZCennikaZamknietego()
        {
            using (var db = new HotelDbContext())
            {
                var stary = db.CennikiPokoje.Add(new CennikPokoje { Nazwa = "Cennik 1980", Dostepnosc = true,
                    DataRozpoczecia = new DateTime(1980, 1, 1), DataZakonczenia = new DateTime(1980, 12, 31) });
                foreach (int standard in db.Pokoje.Where(p => p.IdPokoj == 2 || p.IdPokoj == 4).Select(p => p.IdStandardPokoju).Distinct().ToList())
                    db.PozycjeCennikaPokoje.Add(new PozycjaCennikaPokoje { CennikPokoje = stary, IdStandardPokoju = standard,
                        CenaNetto = 50, IdStawkaVat = 2, Dostepnosc = true });
                db.SaveChanges();
            }
            // today the seeded open list holds: 100 net + 23% = 123 a room a day; a stay booked while
            // the closed list was in force takes its prices: 50 + 8%
            Assert.Equal(123m * 2 * 3, Koszt(3, DateTime.Today, 2, 4));
            Assert.Equal(54m * 2 * 3, Koszt(3, new DateTime(1980, 6, 1), 2, 4));
        }

        [Fact]
        public void WyborWolnychPokoiPomijaZarezerwowaneIJuzWybrane()
        {
            // stored as CreateReservationCommand stores it: operation with status 1 and its room rows
            using (var db = new HotelDbContext())
            {
                var operacja = db.OperacjeHotelowe.Add(new OperacjaHotelowa { Dostepnosc = true, IdStatusOperacjiHotelowej = 1,
                    IdGoscHotelowy = 5, DataRezerwacji = DateTime.Now, DataRozpoczeciaPobytu = Dzien,
                    DataZakonczeniaPobytu = Dzien.AddDays(2), IloscDni = 3, Wycena = 738 });
                foreach (int pokoj in new[] { 2, 4 })
                    db.OperacjeHotelowe_Pokoje.Add(new OperacjaHotelowa_Pokoj { OperacjaHotelowa = operacja, IdPokoj = pokoj, Dostepnosc = true });
                db.SaveChanges();
            }

            // what ChoiceNewRoomsCommand sets before the locator builds the picker from getFreeRoomsInDatePeroid
            RoomLogic.ListaIdPokojowJuzZaznaczonych = new List<int> { 5 };
            var wolne = WolnePokoje(Dzien.AddDays(1), 4);
            Assert.Equal(137, wolne.Count);
            Assert.DoesNotContain(2, wolne);
            Assert.DoesNotContain(4, wolne);
            Assert.DoesNotContain(5, wolne);

            wolne = WolnePokoje(Dzien.AddDays(10), 2);
            Assert.Equal(139, wolne.Count);
            Assert.Contains(2, wolne);
            Assert.Contains(4, wolne);
        }

        [Fact]
        public void WyborGosciPomijaGosciJuzUmieszczonychWPokojach()
        {
            HotelGuestsLogic.ListaIdGosciJuzZaznaczonych = new List<int> { 5, 6 };
            var goscie = (List<GoscHotelowyForView>)Wywolaj(typeof(HotelGuestsLogic), new object[0], "PobierzNiezaznaczonychGosciHotelowych");
            Assert.Equal(998, goscie.Count);
            Assert.DoesNotContain(goscie, g => g.Id == 5 || g.Id == 6);
        }
    }
}
