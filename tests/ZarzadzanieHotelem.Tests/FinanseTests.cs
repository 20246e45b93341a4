/*
 * Tests VAT rates, room price lists and invoices by building their view models directly and
 * checking the database afterwards with a new HotelDbContext. The first test of the class
 * recreates the database; the later tests share and change that data. So each test reads the state
 * it depends on first, such as the open price list or a baseline count. Every Message sent during
 * a test is collected in order, and most tests compare the whole sequence, so an unexpected
 * message fails them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Xunit;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model.TypesForView;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Cenniki;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Faktury;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.StawkaVAT;

namespace ZarzadzanieHotelem.Tests
{
    /// <summary>Jobs 19-21: VAT rates, room price lists, invoices.</summary>
    public class FinanseTests : IDisposable
    {
        private static bool utworzono;
        private readonly List<string> komunikaty = new List<string>();

        /// <summary>
        /// xUnit builds a new instance for every test, so the static flag limits
        /// TestDatabase.Recreate to the first test of this class in the process.
        /// </summary>
        public FinanseTests()
        {
            if (!utworzono)
            {
                TestDatabase.Recreate();
                utworzono = true;
            }
            // Collects the text of every Message sent through the default messenger while this
            // test runs, in the order sent.
            Messenger.Default.Register<Message>(this, m => komunikaty.Add(m.Text));
        }

        public void Dispose()
        {
            // The default messenger is process-wide, so without this a finished test's handler
            // would keep collecting later tests' messages.
            Messenger.Default.Unregister(this);
        }

        [Fact]
        public void StawkaVatDodanaZmienionaIUsunieta()
        {
            // The list is created and filtered before the saves, and the assertions show that its
            // MainList follows them with no refresh. For this to hold, no earlier rate may match
            // "testowa", which the soft removal at the end ensures.
            var lista = new WszystkieStawkiVATViewModel("Stawki VAT") { SearchText = "testowa" };
            Assert.Empty(lista.MainList);

            // false and -1 open the form for a new rate; true with an existing key opens it for
            // editing.
            new NowaStawkaVATViewModel(false, -1, "Nowa stawka VAT") { Nazwa = "Testowa 7%", Opis = "Test", Wartosc = 7 }.SaveCommand.Execute(null);
            var stawka = Assert.Single(lista.MainList);
            Assert.Equal(7m, stawka.Wartosc);

            // Only Wartosc is set, yet the name still matches "testowa" afterwards, so the edit
            // form must keep the stored values of the fields it does not change.
            new NowaStawkaVATViewModel(true, stawka.IdStawkaVat, "Nowa stawka VAT") { Wartosc = 9 }.SaveCommand.Execute(null);
            Assert.Equal(9m, Assert.Single(lista.MainList).Wartosc);

            lista.SelectedCollection.Add(lista.MainList[0]);
            lista.RemoveCommand.Execute(null);
            Assert.Empty(lista.MainList);
            // Removal is soft: the row remains and only its Dostepnosc turns false.
            using (var db = new HotelDbContext())
                Assert.False(db.StawkiVat.Find(stawka.IdStawkaVat).Dostepnosc);
            Assert.Equal(new[] { "Zapisano pomyślnie", "Zmodyfikowano pomyślnie", "Elementy usunięto pomyślnie" }, komunikaty);
            Messenger.Default.Unregister(lista);
        }

        [Fact]
        public void StawkaVatBezNazwyLubUjemnaNieJestZapisana()
        {
            // Baseline count, because earlier tests in the class may already have added rates.
            int ile = new WszystkieStawkiVATViewModel("Stawki VAT").MainList.Count;
            // Refused for the missing name, while the next form is refused for the value -1; both
            // saves are expected to store nothing.
            new NowaStawkaVATViewModel(false, -1, "Nowa stawka VAT") { Wartosc = 5 }.SaveCommand.Execute(null);
            new NowaStawkaVATViewModel(false, -1, "Nowa stawka VAT") { Nazwa = "Ujemna", Wartosc = -1 }.SaveCommand.Execute(null);

            Assert.Equal(ile, new WszystkieStawkiVATViewModel("Stawki VAT").MainList.Count);
            Assert.Equal(2, komunikaty.Count(k => k == "Nie można zapisać formularza zawiarającego błędy"));
        }

        [Fact]
        public void NowyCennikKonczyPoprzedniIPodgladPokazujeCenyBrutto()
        {
            int idPoprzedniego;
            using (var db = new HotelDbContext())
                idPoprzedniego = db.CennikiPokoje.Single(c => c.DataZakonczenia == null).IdCennikPokoje;

            var nowy = new NowyCennikViewModel(false, -1, "Nowy cennik pokoi") { Nazwa = "Cennik letni" };
            // The form lists one price line per room standard; the seed has 12.
            Assert.Equal(12, nowy.ListaCenStandardow.Count);
            Assert.All(nowy.ListaCenStandardow, c => Assert.Equal(123m, c.ObliczonaCena)); // 100 netto + 23% z poprzedniego
            var pierwszy = nowy.ListaCenStandardow[0];
            pierwszy.Cena = 200;
            pierwszy.IdStawkiVatDlaCeny = 2;
            // A net price of 200 at rate key 2, which the preview below shows as "B" at 8%, gives
            // 200 × 1.08 = 216.
            Assert.Equal(216m, pierwszy.ObliczonaCena);
            nowy.SaveCommand.Execute(null);
            Assert.Contains("Zapisano pomyślnie", komunikaty);

            CennikPokoje cennik;
            using (var db = new HotelDbContext())
            {
                // Saving the new list closes the previous one on the day before the new one
                // starts, and the new one starts today when no date is set.
                Assert.Equal(DateTime.Today.AddDays(-1), db.CennikiPokoje.Find(idPoprzedniego).DataZakonczenia);
                cennik = db.CennikiPokoje.Single(c => c.DataZakonczenia == null);
                Assert.Equal("Cennik letni", cennik.Nazwa);
                Assert.Equal(DateTime.Today, cennik.DataRozpoczecia);
                // Single also asserts there is one stored line per list and standard.
                var pozycja = db.PozycjeCennikaPokoje.Single(p => p.IdCennikPokoje == cennik.IdCennikPokoje && p.IdStandardPokoju == pierwszy.IdStandarduPokoju);
                Assert.Equal(200m, pozycja.CenaNetto);
                Assert.Equal(2, pozycja.IdStawkaVat);
            }
            Assert.Contains(new WszystkieCennikiViewModel("Cenniki pokoi").MainList, c => c.IdCennikPokoje == cennik.IdCennikPokoje);

            var podglad = new PodgladCennikaViewModel(cennik.IdCennikPokoje);
            Assert.Equal("Cennik letni", podglad.NazwaCennika);
            Assert.Null(podglad.DataZakonczenia);
            // Both sides are sorted by standard name, so the preview's gross prices must match the
            // form's computed prices standard by standard, whatever order each side uses.
            Assert.Equal(nowy.ListaCenStandardow.Select(c => Tuple.Create(c.Nazwa, c.ObliczonaCena)).OrderBy(t => t.Item1),
                         podglad.ListaCenStandardow.Select(c => Tuple.Create(c.NazwaStandardu, c.CenaBrutto)).OrderBy(t => t.Item1));
            var podgladPierwszego = podglad.ListaCenStandardow.Single(c => c.NazwaStandardu == pierwszy.Nazwa);
            Assert.Equal("B", podgladPierwszego.NazwaStawkiVat);
            Assert.Equal(8m, podgladPierwszego.WartoscStawkiVat);
            Assert.Equal(200m, podgladPierwszego.CenaNetto);
        }

        [Fact]
        public void CennikNieZapisanyGdyDataNiePoPoprzednimLubBrakStawki()
        {
            CennikPokoje otwarty;
            PozycjaCennikaPokoje pozycja;
            int ile;
            using (var db = new HotelDbContext())
            {
                // Read at the start because the previous test, if it ran first, replaced the open
                // list.
                otwarty = db.CennikiPokoje.Single(c => c.DataZakonczenia == null);
                ile = db.CennikiPokoje.Count();
                pozycja = db.PozycjeCennikaPokoje.First(p => p.IdCennikPokoje == otwarty.IdCennikPokoje && p.Dostepnosc);
            }

            // a rate of the open list that is no longer offered: the form opens with that standard's rate left to choose
            using (var db = new HotelDbContext()) { db.StawkiVat.Find(pozycja.IdStawkaVat).Dostepnosc = false; db.SaveChanges(); }
            // The finally block restores the rate even if the assertion fails, so later forms and
            // tests see it offered again.
            try
            {
                var poWycofaniu = new NowyCennikViewModel(false, -1, "Nowy cennik pokoi");
                Assert.Null(poWycofaniu.ListaCenStandardow.Single(c => c.IdStandarduPokoju == pozycja.IdStandardPokoju).IdStawkiVatDlaCeny);
            }
            finally
            {
                using (var db = new HotelDbContext()) { db.StawkiVat.Find(pozycja.IdStawkaVat).Dostepnosc = true; db.SaveChanges(); }
            }

            // A start on the same day as the open list is refused, because a new list must start
            // after it.
            var zaWczesny = new NowyCennikViewModel(false, -1, "Nowy cennik pokoi") { Nazwa = "Za wczesny", DataRozpoczecia = otwarty.DataRozpoczecia };
            Assert.StartsWith("Cennik nie może rozpoczynać się wcześniej", zaWczesny["DataRozpoczecia"]);
            // Refused with the general form-error message, the first of the two expected messages.
            zaWczesny.SaveCommand.Execute(null);

            // The date one day later passes, so only the cleared rate on the fourth line makes
            // this save fail, with the price-lines message.
            var bezStawki = new NowyCennikViewModel(false, -1, "Nowy cennik pokoi") { Nazwa = "Bez stawki", DataRozpoczecia = otwarty.DataRozpoczecia.AddDays(1) };
            bezStawki.ListaCenStandardow[3].IdStawkiVatDlaCeny = null;
            bezStawki.SaveCommand.Execute(null);

            // The form built while the rate was withdrawn was never saved, so it adds no message.
            Assert.Equal(new[] { "Nie można zapisać formularza zawiarającego błędy", "Proszę poprawnie uzupełnic ceny standardów" }, komunikaty);
            using (var db = new HotelDbContext())
            {
                Assert.Equal(ile, db.CennikiPokoje.Count());
                // A refused save neither adds a list nor closes the open one.
                Assert.Null(db.CennikiPokoje.Find(otwarty.IdCennikPokoje).DataZakonczenia);
            }
        }

        [Fact]
        public void FakturaZRozliczeniaPobytuJestNaLiscieFaktur()
        {
            int idOperacji;
            Kontrahent kontrahent;
            Pracownik pracownik;
            using (var db = new HotelDbContext())
            {
                // A finished two-day stay priced at 246 and set to status 5, ready to be settled;
                // the invoice total checked below equals this Wycena.
                var operacja = new OperacjaHotelowa
                {
                    Wycena = 246, Dostepnosc = true, DataRezerwacji = DateTime.Now, IdGoscHotelowy = 1, IloscDni = 2,
                    DataRozpoczeciaPobytu = DateTime.Today.AddDays(-2),
                    DataZakonczeniaPobytu = DateTime.Today, IdStatusOperacjiHotelowej = 5
                };
                db.OperacjeHotelowe.Add(operacja);
                db.SaveChanges();
                idOperacji = operacja.IdOperacjaHotelowa;
                kontrahent = db.Kontrahenci.First(k => k.CzyFizyczna);
                // Employee 1 is read only to compare names, because the invoice is expected to
                // carry this employee.
                pracownik = db.Pracownicy.Find(1);
            }

            // The settlement view model is internal; under Mono naming an internal type of the app in a test aborts the
            // runtime (its friend-assembly check stops at the app's WPF ThemeInfo attribute), so it is reached by reflection.
            var typ = typeof(WszystkieFakturyViewModel).Assembly.GetType("ZarzadzanieHotelem.ViewModel.ReservationViewModel.ReservationRozliczenieViewModel");
            // The settlement view model is built for the operation just stored, passing its key to
            // the constructor.
            var rozliczenie = (ViewModelBase)Activator.CreateInstance(typ, idOperacji);
            // the contractor chosen in the overlay comes back under the settlement's token (its hash code)
            Messenger.Default.Send<object>(new KeyAndValue { Key = kontrahent.IdKontrahent, Value = kontrahent.Nazwisko }, rozliczenie.GetHashCode());
            ((RelayCommand)typ.GetProperty("RozliczCommand").GetValue(rozliczenie)).Execute(null);
            // Cleanup on an MvvmLight ViewModelBase unregisters it from the messenger; the
            // property read next still reflects the completed settlement.
            rozliczenie.Cleanup();
            Assert.True((bool)typ.GetProperty("CzyMoznaDrukowac").GetValue(rozliczenie));

            int idFaktury;
            using (var db = new HotelDbContext())
                idFaktury = db.OperacjeHotelowe.Find(idOperacji).IdFaktura.Value;
            var faktury = new WszystkieFakturyViewModel("Faktóry");
            var faktura = faktury.MainList.Single(f => f.Id == idFaktury);
            Assert.Equal(246m, faktura.KwotaRazem);
            // The contractor appears as surname then first name, and the employee as first name
            // then surname.
            Assert.Equal(kontrahent.Nazwisko + " " + kontrahent.Imie, faktura.KontrahentDane);
            Assert.Equal(pracownik.Imie + " " + pracownik.Nazwisko, faktura.PracownikDane);
            Assert.Equal("gotówka", faktura.FormaZaplaty);

            // Each search is applied through RefreshCommand. The employee's surname finds the
            // invoice, and a text matching nothing empties the list.
            faktury.SearchText = pracownik.Nazwisko;
            faktury.RefreshCommand.Execute(null);
            Assert.Contains(faktury.MainList, f => f.Id == idFaktury);
            faktury.SearchText = "brak takiej";
            faktury.RefreshCommand.Execute(null);
            Assert.Empty(faktury.MainList);
            Messenger.Default.Unregister(faktury);
        }
    }
}
