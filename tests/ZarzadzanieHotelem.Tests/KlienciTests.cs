/*
 * Tests guests and contractors through the view models a fresh locator hands out, the way the
 * views bind them: saving forms, searching lists, editing through the locator's static flags and
 * soft removal. The first test of the class recreates the database, and later tests rely on seeded
 * rows by key or by what they contain. Message texts are gathered in order, and most checks read
 * only the last one. Lists are cleaned up at the end of each test so that they stop listening to
 * the messenger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight.Messaging;
using Xunit;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.Tests
{
    /// <summary>
    /// Klienci (jobs 8 and 9): guests and contractors through the locator's view models, as the views bind them.
    /// </summary>
    public class KlienciTests : IDisposable
    {
        private static bool recreated;
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// A new locator for each test instance, since xUnit creates one instance per test.
        /// </summary>
        private readonly ZarzadzanieHotelemLocator locator = new ZarzadzanieHotelemLocator();

        public KlienciTests()
        {
            // The static flag limits the database rebuild to the first test of this class in the
            // process.
            if (!recreated)
            {
                TestDatabase.Recreate();
                recreated = true;
            }
            Messenger.Default.Register<Message>(this, m => messages.Add(m.Text));
        }

        public void Dispose()
        {
            Messenger.Default.Unregister<Message>(this);
        }

        [Fact]
        public void NewGuestIsSavedListedAndFoundBySearch()
        {
            var form = locator.NowyGoscHotelowy;
            form.Imie = "Zenobiusz";
            form.Nazwisko = "Gościnny";
            // The document key is chosen by its display name from the form's own lookup list.
            form.IdDokumentTozsamosci = form.DokumentyTozsamosci.Single(d => d.Value == "Paszport").Key;
            form.NumerDokumentu = "ZX998877";
            form.Telefon = "600-100-200";
            form.Email = "zenobiusz@mail.example";
            form.SaveCommand.Execute(null);
            Assert.Equal("Zapisano pomyślnie", messages.Last());

            var list = locator.WszyscyGoscieHotelowi;
            var gosc = list.MainList.Single(g => g.NumerDokumentu == "ZX998877");
            Assert.Equal("Paszport", gosc.DaneDokumentTozsamosci);

            // Lower-case "gościnny" finds "Gościnny", so the search ignores case, Polish letters
            // included; Single also requires that no other guest matches.
            list.SearchText = "gościnny";
            list.RefreshCommand.Execute(null);
            Assert.Equal(gosc.Id, list.MainList.Single().Id);
            list.Cleanup();
        }

        [Fact]
        public void GuestIsEditedThroughTheLocatorFlags()
        {
            // Both flags are static and set before the form is read. The assertion below shows
            // that reading NowyGoscHotelowy clears isModifityVersion, so the next form read is a
            // new one again.
            ZarzadzanieHotelemLocator.idModifitiedObject = 5;
            ZarzadzanieHotelemLocator.isModifityVersion = true;
            var form = locator.NowyGoscHotelowy;
            Assert.False(ZarzadzanieHotelemLocator.isModifityVersion);
            // The edit form opens filled from seeded guest 5.
            Assert.Equal("APV4576", form.NumerDokumentu);
            form.NumerDokumentu = "EDYCJA01";
            form.SaveCommand.Execute(null);
            Assert.Equal("Zmodyfikowano pomyślnie", messages.Last());
            using (var db = new HotelDbContext())
                Assert.Equal("EDYCJA01", db.GoscieHotelowi.Find(5).NumerDokumentu);
        }

        [Fact]
        public void RemovingTheSelectedGuestHidesItButKeepsTheRow()
        {
            var list = locator.WszyscyGoscieHotelowi;
            // With nothing selected, removal only posts a hint message.
            list.RemoveCommand.Execute(null);
            Assert.Equal("Aby usunąć elementy musisz je najpierw zaznaczyć", messages.Last());

            var gosc = list.MainList.First(g => g.Id == 7);
            list.SelectedCollection.Add(gosc);
            list.RemoveCommand.Execute(null);
            Assert.Equal("Elementy usunięto pomyślnie", messages.Last());
            // Removal is soft: the guest disappears from the list while its row stays, with
            // Dostepnosc false.
            Assert.DoesNotContain(list.MainList, g => g.Id == 7);
            using (var db = new HotelDbContext())
                Assert.False(db.GoscieHotelowi.Find(7).Dostepnosc);
            list.Cleanup();
        }

        [Fact]
        public void GuestFormWithErrorsIsRefusedAndStoresNothing()
        {
            var form = locator.NowyGoscHotelowy;
            form.Imie = "adam";
            form.Nazwisko = "Nowak";
            form.NumerDokumentu = "QQ1";
            // Both errors are reported before saving: a first name starting in lower case, and a
            // document left unset.
            Assert.Equal("Imię powinno rozpoczynać się od dużej litery.", form["Imie"]);
            Assert.Equal("Pole Dokument tożsamości jest wymagane", form["IdDokumentTozsamosci"]);
            form.SaveCommand.Execute(null);
            Assert.Equal("Nie można zapisać formularza zawiarającego błędy", messages.Last());
            using (var db = new HotelDbContext())
                Assert.False(db.GoscieHotelowi.Any(g => g.NumerDokumentu == "QQ1"));
        }

        [Fact]
        public void SendRefusedByTheDatabaseLeavesTheNextSendWorking()
        {
            int przed;
            using (var db = new HotelDbContext())
                przed = db.GoscieHotelowi.Count();
            // "Zapisz i wybierz" on an empty form: its send has no field checks, the database refuses the row
            locator.NowyGoscHotelowy.SendDataCommand.Execute(null);
            var form = locator.NowyGoscHotelowy;
            form.Imie = "Bronisław";
            form.Nazwisko = "Ponowny";
            form.IdDokumentTozsamosci = 1;
            form.NumerDokumentu = "PN445566";
            form.SendDataCommand.Execute(null);

            // Only the failure message appears, so a successful send posts no Message.
            Assert.Equal(new[] { "Nie zapisano elementu z powodu nieokreslonych błędów" }, messages);
            using (var db = new HotelDbContext())
            {
                // Exactly one row is added: the refused row is not stored along with the later,
                // valid one.
                Assert.Equal(przed + 1, db.GoscieHotelowi.Count());
                Assert.Equal("Ponowny", db.GoscieHotelowi.Single(g => g.NumerDokumentu == "PN445566").Nazwisko);
            }
        }

        [Fact]
        public void NewPersonAndCompanyAreSavedWithTheirAddressAndFoundBySearch()
        {
            int przed;
            using (var db = new HotelDbContext())
                przed = db.Kontrahenci.Count(k => k.Dostepnosc);
            var osoba = locator.NowyKontrahent;
            // A new contractor form starts as a person.
            Assert.True(osoba.CzyFizyczna);
            osoba.Imie = "Walenty";
            osoba.Nazwisko = "Kontraktowy";
            osoba.DataUrodzenia = new DateTime(1985, 3, 7);
            // The first six digits, 850307, match the birth date 1985-03-07 as year, month and
            // day.
            osoba.PESEL = "85030712345";
            osoba.IdDokumentTozsamosci = 1;
            // Digits in groups of 2 then 4, separated by spaces, the form the account rule
            // accepts.
            osoba.NumerKonta = "12 3456 7890 1234 5678 9012 3456";
            osoba.Miejscowosc = "Radom";
            osoba.KodPocztowy = "26-600";
            osoba.IdWojewodztwo = 13;
            osoba.SaveCommand.Execute(null);
            Assert.Equal("Zapisano pomyślnie", messages.Last());

            var firma = locator.NowyKontrahent;
            // Setting CzyFizyczna to false turns CzyPrawna true, so the two flags move together.
            firma.CzyFizyczna = false;
            Assert.True(firma.CzyPrawna);
            // The birth date is cleared for the company, because the form may hold one from its
            // person mode.
            firma.DataUrodzenia = null;
            firma.Nazwa = "Kontraktex";
            firma.REGON = "63123456789019";
            firma.NIP = "1241159760";
            firma.Miejscowosc = "Radom";
            firma.SaveCommand.Execute(null);
            Assert.Equal("Zapisano pomyślnie", messages.Last());

            var list = locator.WszyscyKontrahenci;
            Assert.Equal(przed + 2, list.MainList.Count);
            // Upper-case "KONTRA" matches both "Kontraktowy" and "Kontraktex", and the count of 2
            // means no seeded contractor matches.
            list.SearchText = "KONTRA";
            list.RefreshCommand.Execute(null);
            Assert.Equal(2, list.MainList.Count);
            var o = list.MainList.Single(k => k.CzyFizyczna);
            Assert.Equal("Mazowieckie", o.Wojewodztwo);
            Assert.Equal("Dowód osobisty", o.DokumentTozsamosci);
            Assert.Equal("Radom", list.MainList.Single(k => !k.CzyFizyczna).Miejscowosc);
            list.Cleanup();
        }

        [Fact]
        public void SeededCompanyIsEditedThroughTheLocatorFlags()
        {
            int id;
            using (var db = new HotelDbContext())
                id = db.Kontrahenci.First(k => !k.CzyFizyczna && k.Dostepnosc).IdKontrahent;
            ZarzadzanieHotelemLocator.idModifitiedObject = id;
            ZarzadzanieHotelemLocator.isModifityVersion = true;
            var form = locator.NowyKontrahent;
            Assert.True(form.CzyPrawna);
            // The company's form loads in company mode with no birth date.
            Assert.Null(form.DataUrodzenia);
            form.Nazwa = "RECENUS-VGA Nowa";
            form.Miejscowosc = "Kraków";

            // the seed's account number has no spaces, which the form's rule refuses until it is corrected
            form.SaveCommand.Execute(null);
            Assert.Equal("Nie można zapisać formularza zawiarającego błędy", messages.Last());
            // A spaced number in the accepted 2 + 6 × 4 grouping clears the only error, so the
            // next save succeeds.
            form.NumerKonta = "00 0000 0000 0000 0000 0000 0000";
            form.SaveCommand.Execute(null);
            Assert.Equal("Zmodyfikowano pomyślnie", messages.Last());

            using (var db = new HotelDbContext())
            {
                // Include loads the address with the contractor, so the edited Miejscowosc is
                // checked on the stored address row.
                var k = db.Kontrahenci.Include("Adres").Single(x => x.IdKontrahent == id);
                Assert.Equal("RECENUS-VGA Nowa", k.Nazwa);
                Assert.Equal("Kraków", k.Adres.Miejscowosc);
                Assert.False(k.CzyFizyczna);
            }
        }

        [Fact]
        public void ContractorWithAWrongPeselIsRefusedAndStoresNothing()
        {
            var form = locator.NowyKontrahent;
            // born in 2000 or later: the PESEL month is the birth month plus 20
            form.DataUrodzenia = new DateTime(2003, 5, 14);
            // Month 05 + 20 = 25, so the leading "032514" matches 2003-05-14 and the indexer
            // returns an empty string, meaning no error.
            form.PESEL = "03251412345";
            Assert.Equal("", form["PESEL"]);

            form.Imie = "Bezpesel";
            form.DataUrodzenia = new DateTime(1990, 1, 2);
            // The PESEL's day 03 does not match the birth day 02, so the number is refused.
            form.PESEL = "90010312345";
            Assert.Equal("Nieprawidłowy numer PESEL", form["PESEL"]);
            form.SaveCommand.Execute(null);
            Assert.Equal("Nie można zapisać formularza zawiarającego błędy", messages.Last());
            using (var db = new HotelDbContext())
                Assert.False(db.Kontrahenci.Any(k => k.Imie == "Bezpesel"));
        }

        [Fact]
        public void RemovingTheSelectedContractorHidesIt()
        {
            var list = locator.WszyscyKontrahenci;
            // The first person still in the list, because seeded persons may already have been
            // removed or edited by other tests.
            var kontrahent = list.MainList.First(k => k.CzyFizyczna);
            list.SelectedCollection.Add(kontrahent);
            list.RemoveCommand.Execute(null);
            Assert.Equal("Elementy usunięto pomyślnie", messages.Last());
            Assert.DoesNotContain(list.MainList, k => k.Id == kontrahent.Id);
            using (var db = new HotelDbContext())
                Assert.False(db.Kontrahenci.Find(kontrahent.Id).Dostepnosc);
            list.Cleanup();
        }
    }
}
