/*
 * Covers the reservation work: pricing a stay, picking free rooms and unplaced guests, the room
 * strip that fills the calendar, finding a reservation by guest, room capacity when guests are
 * added, and settling a stay into a printed invoice. Internal view models are created and driven
 * through the reflection helpers Nowy, Daj, Ustaw, Wykonaj and Wywolaj, and reservations are
 * written directly through TestDatabase.Rezerwuj. The database is recreated once per class, and
 * each test collects Message texts so their order can be checked. Wybierz plays the part of the
 * overlay that passes a picker's choice back to whoever asked for it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Xunit;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model.EntitiesForView;
using ZarzadzanieHotelem.Model.Logic;
using ZarzadzanieHotelem.Model.TypesForView;
using ZarzadzanieHotelem.ViewModel;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.Tests
{
    /// <summary>
    /// Jobs 22-26 as far as they run under Mono. Blocked: ReservationToDrawInCalendar holds a WPF Visual, so
    /// CreateReservationCommand's lambda cannot be compiled (a reservation is stored here as it stores one) and
    /// ReservationChangeStanOfReservationViewModel (a field of that type) cannot be created: the status changes
    /// are not tested. Internal types of the app are reached by reflection: naming them from IL aborts Mono's
    /// test host (the app's WPF ThemeInfo attribute stops its InternalsVisibleTo check).
    /// </summary>
    public class RezerwacjeTests : IDisposable
    {
        private static readonly Assembly Program = typeof(ZarzadzanieHotelemLocator).Assembly;
        private static bool utworzono;
        private readonly List<string> komunikaty = new List<string>();
        // far from today, so other jobs (plan of today, calendar) never see these stays
        private static readonly DateTime Dzien = DateTime.Today.AddDays(400);

        public RezerwacjeTests()
        {
            if (!utworzono) { TestDatabase.Recreate(); utworzono = true; }
            else TestDatabase.Start();
            Messenger.Default.Register<Message>(this, m => komunikaty.Add(m.Text));
        }

        public void Dispose()
        {
            Messenger.Default.Unregister(this);
        }

        /// <summary>
        /// Type names are given relative to the ZarzadzanieHotelem namespace; argumenty go to the
        /// matching constructor.
        /// </summary>
        private static object Nowy(string klasa, params object[] argumenty) => Activator.CreateInstance(Program.GetType("ZarzadzanieHotelem." + klasa), argumenty);
        /// <summary>
        /// Properties are looked up on the runtime type, so these helpers work on internal types
        /// that the test cannot name.
        /// </summary>
        private static object Daj(object obiekt, string nazwa) => obiekt.GetType().GetProperty(nazwa).GetValue(obiekt);
        private static void Ustaw(object obiekt, string nazwa, object wartosc) => obiekt.GetType().GetProperty(nazwa).SetValue(obiekt, wartosc);
        private static void Wykonaj(object obiekt, string komenda) => ((ICommand)Daj(obiekt, komenda)).Execute(null);

        /// <summary>What DataChoiceLayer does when a picker sends its choice: ChoiceStorage.ObjectFromChoice goes to
        /// the token the requester opened the overlay with (its hash code).</summary>
        private static void Wybierz(object adresat, SmallWindowBaseViewModel wybor)
        {
            var warstwa = new object();
            // This listener exists only while SendDataCommand runs: when the picker sends its
            // close message, the stored choice is forwarded on the requester's hash-code token.
            Messenger.Default.Register<int>(warstwa, "ChoiceLayerMSGClose", p => Messenger.Default.Send(
                Program.GetType("ZarzadzanieHotelem.Model.ChoiceStorage").GetProperty("ObjectFromChoice").GetValue(null), adresat.GetHashCode()));
            wybor.SendDataCommand.Execute(null);
            // Both the temporary listener and the picker are unregistered so that a later pick is
            // not delivered twice.
            Messenger.Default.Unregister(warstwa);
            Messenger.Default.Unregister(wybor);
        }

        /// <summary>A reservation as CreateReservationCommand stores it, priced as its Price (today's list).</summary>
        private static int Zarezerwuj(int gosc, DateTime od, int dni, params int[] pokoje)
        {
            // The stay is priced with today as the booking date, and null means no guest is
            // checked in; the returned value is used as the operation id.
            return TestDatabase.Rezerwuj(gosc, od, dni, Koszt(dni, DateTime.Today, pokoje), null, pokoje);
        }

        private static object Wywolaj(Type typ, object[] argumentyKonstruktora, string metoda, params object[] argumenty)
        {
            object obiekt = Activator.CreateInstance(typ, argumentyKonstruktora);
            return typ.GetMethod(metoda).Invoke(obiekt, argumenty);
        }

        private static decimal Koszt(int dni, DateTime dataRezerwacji, params int[] pokoje)
        {
            // RozliczeniaLogic is built from the stay length and the booking date, which pick the
            // price list; the room ids go to ObliczKosztPobytu.
            return (decimal)Wywolaj(typeof(RozliczeniaLogic), new object[] { dni, dataRezerwacji }, "ObliczKosztPobytu", pokoje.ToList());
        }

        private static List<int> WolnePokoje(DateTime od, int dni)
        {
            // getFreeRoomsInDatePeroid takes no arguments, so the period is set on the static
            // ActualRezervation just before the call.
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
                // The closed list prices the standards of rooms 2 and 4, because prices attach to
                // standards and not to rooms.
                foreach (int standard in db.Pokoje.Where(p => p.IdPokoj == 2 || p.IdPokoj == 4).Select(p => p.IdStandardPokoju).Distinct().ToList())
                    db.PozycjeCennikaPokoje.Add(new PozycjaCennikaPokoje { CennikPokoje = stary, IdStandardPokoju = standard,
                        CenaNetto = 50, IdStawkaVat = 2, Dostepnosc = true });
                db.SaveChanges();
            }
            // today the seeded open list holds: 100 net + 23% = 123 a room a day; a stay booked while
            // the closed list was in force takes its prices: 50 + 8%
            Assert.Equal(123m * 2 * 3, Koszt(3, DateTime.Today, 2, 4));
            // Worked: 54 gross per room per day, times 2 rooms and 3 days, is 324; today's list
            // gives 123 × 6 = 738.
            Assert.Equal(54m * 2 * 3, Koszt(3, new DateTime(1980, 6, 1), 2, 4));
        }

        [Fact]
        public void WyborWolnychPokoiPomijaZarezerwowaneIJuzWybrane()
        {
            Zarezerwuj(5, Dzien, 3, 2, 4);

            // what ChoiceNewRoomsCommand sets before the locator builds the picker from getFreeRoomsInDatePeroid
            RoomLogic.ListaIdPokojowJuzZaznaczonych = new List<int> { 5 };
            // Four days from Dzien+1 overlap the three-day booking from Dzien, so removing rooms 2
            // and 4 and the already chosen room 5 from 140 leaves 137.
            var wolne = WolnePokoje(Dzien.AddDays(1), 4);
            Assert.Equal(137, wolne.Count);
            Assert.DoesNotContain(2, wolne);
            Assert.DoesNotContain(4, wolne);
            Assert.DoesNotContain(5, wolne);

            // Ten days later nothing overlaps; only room 5, still in the static list, is left out,
            // which gives 139.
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
            // The expected 998 is the full guest list minus guests 5 and 6.
            Assert.Equal(998, goscie.Count);
            Assert.DoesNotContain(goscie, g => g.Id == 5 || g.Id == 6);
        }

        [Fact]
        public void PasekPokoiUstawiaKalendarzNaPokojeWybraneWedlugStandarduINumerow()
        {
            // ReservationRoomsView and the calendar, as ReservationLocator joins them
            var lokator = Nowy("ViewModel.Locators.ReservationLocator");
            var pasek = (ViewModelBase)Daj(lokator, "RoomsCollection");
            Wykonaj(pasek, "SetAllCommand"); // all rows (or the few of a found reservation) were chosen: this clears them
            Ustaw(pasek, "IdStandardPokoju", (int?)2); // "Standard single D": rooms 1, 13, 25, ... of each floor
            Wykonaj(pasek, "SetStandardCommand");
            Ustaw(pasek, "NumbersName", "P105, P207-P999");
            Wykonaj(pasek, "SetSpecyficRooms");
            Wykonaj(pasek, "SetRoomsCommand");
            pasek.Cleanup();

            var wybrane = (List<RoomToReservationCalendar>)Daj(Daj(lokator, "Reservation"), "SelectedRooms");
            // Expected: the standard's rooms 1, 13, 25, 37, 49 and 61 on each floor, plus P105 and
            // P207, ordered by number.
            Assert.Equal(new[] { "P101", "P105", "P113", "P125", "P137", "P149", "P161", "P201", "P207", "P213", "P225", "P237", "P249", "P261" },
                wybrane.Select(p => p.Value));
            Assert.Equal(3, wybrane.Single(p => p.Value == "P105").Capacity); // "Standard trio"
        }

        [Fact]
        public void WyszukanaPoGosciuRezerwacjaUstawiaKalendarzNaJejPokoje()
        {
            DateTime od = Dzien.AddDays(30);
            int id = Zarezerwuj(7, od, 2, 23, 47);
            GoscHotelowy gosc;
            using (var db = new HotelDbContext())
                gosc = db.GoscieHotelowi.Find(7);

            var szukanie = Nowy("ViewModel.ReservationViewModel.ReservationSearchViewModel");
            // The first letter of the first name is dropped, so the search has to match on part of
            // the name.
            Ustaw(szukanie, "ImieGoscia", gosc.Imie.Substring(1));
            Ustaw(szukanie, "NazwiskoGoscia", gosc.Nazwisko);
            Ustaw(szukanie, "DataRozpoczeciaPobytu", (DateTime?)od);
            Wykonaj(szukanie, "WyszukajRezerwacjeCommand");
            var wynik = Assert.Single((IEnumerable<object>)Daj(szukanie, "ListaWyszukanychOperacji"));
            Assert.Equal(id, Daj(wynik, "Id"));
            Assert.Equal(gosc.Imie + " " + gosc.Nazwisko, Daj(wynik, "NazwaWyswietlana"));

            // the calendar jumps to the stay: its start, twice its length but at least 20 days, and its rooms
            var kalendarz = (ViewModelBase)Nowy("ViewModel.ReservationViewModel.ReservationMainViewModel");
            Wykonaj(wynik, "WyslijKomunikatCommand");
            kalendarz.Cleanup();
            Assert.Equal(od, Daj(kalendarz, "ActualDate"));
            // The stay lasts 2 days; twice that is 4, which is below the 20-day minimum, so the
            // period is 20 days.
            Assert.Equal(TimeSpan.FromDays(20), Daj(kalendarz, "TimePeroid"));
            // Both booked rooms are selected with their capacities: room 23 holds 2 and room 47
            // holds 3.
            Assert.Equal(new[] { Tuple.Create(23, 2), Tuple.Create(47, 3) },
                ((List<RoomToReservationCalendar>)Daj(kalendarz, "SelectedRooms")).Select(p => Tuple.Create(p.Key, p.Capacity)));

            Ustaw(szukanie, "NazwiskoGoscia", gosc.Nazwisko + "x");
            Wykonaj(szukanie, "WyszukajRezerwacjeCommand");
            Assert.Empty((IEnumerable<object>)Daj(szukanie, "ListaWyszukanychOperacji"));
        }

        [Fact]
        public void PokojPrzyjmujeGosciTylkoDoSwojejPojemnosci()
        {
            // the calendar's selection as WindowsReception builds it from the room rows, handed to the
            // locator as MakeReservationCommand does; room 23 ("twice") sleeps 2
            var kalendarz = (ViewModelBase)Nowy("ViewModel.ReservationViewModel.ReservationMainViewModel");
            kalendarz.Cleanup();
            var wiersz = ((List<RoomToReservationCalendar>)Daj(kalendarz, "SelectedRooms")).Single(p => p.Key == 23);
            // The room row is handed over as the calendar hands it, including its capacity of 2,
            // which limits the guests below.
            ReservationLocator.ActualRezervation = new TimePeroid { StartDate = Dzien.AddDays(40), Days = 2, Id = wiersz.Key, Name = wiersz.Value, Capacity = wiersz.Capacity };
            var rezerwacja = (ViewModelBase)Daj(Nowy("ViewModel.Locators.ReservationLocator"), "ReservationMakeReservation");
            var pokoj = (ViewModelBase)((IEnumerable<object>)Daj(rezerwacja, "ReserveRoomsCollections")).Single();
            // Three picks: one guest, then two more that would go past the capacity of 2, then one
            // more.
            foreach (var wybrani in new[] { new[] { 1 }, new[] { 2, 3 }, new[] { 4 } })
            {
                // A new guest list for each pick, so its SelectedCollection holds only that pick.
                var lista = new ZarzadzanieHotelemLocator().WszyscyGoscieHotelowi;
                foreach (var gosc in lista.MainList.Where(g => wybrani.Contains(g.Id)))
                    lista.SelectedCollection.Add(gosc);
                Wybierz(pokoj, lista);
            }
            pokoj.Cleanup();
            rezerwacja.Cleanup();

            // Guests 1 and 2 end up in the room, and the three refusals arrive as messages in this
            // order.
            Assert.Equal(new[] { 1, 2 }, ((IEnumerable<object>)Daj(pokoj, "HotelGuestCollection")).Select(g => (int)Daj(g, "IdGuest")));
            Assert.Equal(new[] { "Nie można dodac więcej niż 2 osoby", "Nie można dodać do pokoju więcej osób niż pojemność pokoju",
                "Aby dokonać zmiań usuń gości i dodaj nowych" }, komunikaty);
        }

        [Fact]
        public void RozliczeniePobytuZapisujeFaktureZPozycjamiIDrukujeJa()
        {
            int id = Zarezerwuj(8, Dzien.AddDays(50), 2, 23); // 2 days x 123 = 246 gross
            Kontrahent kontrahent;
            DaneObiektu hotel;
            using (var db = new HotelDbContext())
            {
                // The first contractor who is a natural person; the name is checked on the invoice
                // form and in the PDF.
                kontrahent = db.Kontrahenci.First(k => k.CzyFizyczna);
                hotel = db.DaneObiektu.First();
            }

            var rozliczenie = (ViewModelBase)Nowy("ViewModel.ReservationViewModel.ReservationRozliczenieViewModel", id);
            // Settling before a contractor is chosen is refused, which gives the first expected
            // message.
            Wykonaj(rozliczenie, "RozliczCommand");
            // The stay's own position cannot be removed, which gives the second message.
            Wykonaj(((IEnumerable<object>)Daj(rozliczenie, "ListaPozycjiFaktury")).Single(), "UsunCommand");

            var kontrahenci = new ZarzadzanieHotelemLocator().WszyscyKontrahenci;
            kontrahenci.SelectedCollection.Add(kontrahenci.MainList.Single(k => k.Id == kontrahent.IdKontrahent));
            Wybierz(rozliczenie, kontrahenci);
            var pozycja = new ZarzadzanieHotelemLocator().NowaPozycjaFaktury;
            pozycja.Nazwa = "Minibar";
            pozycja.PKWIU = "56.10";
            pozycja.CenaNetto = 100;
            pozycja.IdStawkaVat = 2; // B: 8%
            pozycja.IdJednostkaMiary = 1;
            pozycja.Ilosc = 2;
            Wybierz(rozliczenie, pozycja);
            Assert.Equal(kontrahent.Imie + " " + kontrahent.Nazwisko, Daj(rozliczenie, "DaneKontrahent"));
            // The stay's 246 plus the minibar: 2 × 100 net + 8% = 216, for 462 gross in all.
            Assert.Equal(246m + 2 * 108m, Daj(rozliczenie, "CenaCalkowita"));
            Wykonaj(rozliczenie, "RozliczCommand");
            // The second settlement is refused as already done, so only one invoice is stored.
            Wykonaj(rozliczenie, "RozliczCommand");

            string plik;
            using (var db = new HotelDbContext())
            {
                var faktura = db.Faktury.Single();
                Assert.Equal(faktura.IdFaktura, db.OperacjeHotelowe.Find(id).IdFaktura);
                Assert.Equal(kontrahent.IdKontrahent, faktura.IdKontrahent);
                Assert.Equal(462m, faktura.KwotaRazem);
                // The stay is stored as one unit of 200 net at VAT id 1, which gives the 246 gross
                // above; the minibar keeps its quantity, price and rate.
                Assert.Equal(new[] { Tuple.Create("Pobyt hotelowy", 1m, 200m, 1), Tuple.Create("Minibar", 2m, 100m, 2) },
                    db.PozycjeFaktury.Where(p => p.IdFaktura == faktura.IdFaktura).OrderBy(p => p.IdPozycjaFaktury).ToList()
                        .Select(p => Tuple.Create(p.Nazwa, p.Ilosc, p.CenaNetto, p.IdStawkaVat)));
                // Faktury holds one invoice, so this is the file name the printout is expected
                // under.
                plik = "faktura" + db.Faktury.Count() + ".pdf";
            }

            Wykonaj(rozliczenie, "DrukujCommand");
            rozliczenie.Cleanup();
            // Given "-", pdftotext writes the PDF's text to standard output, which is read here;
            // the tool must be on the path.
            var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", plik + " -") { UseShellExecute = false, RedirectStandardOutput = true });
            string tekst = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            // The file is deleted before the checks so a failed assertion does not leave it
            // behind.
            File.Delete(plik);
            foreach (string fragment in new[] { hotel.Nazwa, "NIP:" + hotel.NIP, kontrahent.Imie + " " + kontrahent.Nazwisko,
                "Pobyt hotelowy", "Minibar", 100.00m.ToString(), "Razem do zapłaty: " + string.Format("{0:f2}", 462m), "Sposób zapłaty: gotówka" })
                Assert.Contains(fragment, tekst);
            Assert.Equal(new[] { "Przed dokonaniem rozliczenia należy wybrać kontrahenta", "Tego elementu nie można usunąć. Jest on podstawa rozliczenia.",
                "Dokonano już rozliczenia pobytu.", "Faktura została zapisa w domyślnym folderze aplikacji" }, komunikaty);
        }
    }
}
