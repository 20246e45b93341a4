/*
 * Exercises the employee, room standard, room, hotel operation and order windows through the view
 * models that ZarzadzanieHotelemLocator hands out. OknaBazyTestBase prepares the database once per
 * test class through a static flag passed by ref. It registers each test to collect Message texts
 * and the integer keys sent with the "ZBH" token, and unregisters it in Dispose. Its helpers do
 * what the list windows do: edytuj marks the next form as an edit of an id, szukaj filters and
 * refreshes a list, and usunPierwszy selects and deletes the first row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight.Messaging;
using Xunit;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.ViewModel;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.Tests
{
    /// <summary>Windows from the locator; collects what they send: MessageBoxZH texts and "ZBH" (close) keys.</summary>
    public abstract class OknaBazyTestBase : IDisposable
    {
        protected readonly ZarzadzanieHotelemLocator locator = new ZarzadzanieHotelemLocator();
        protected readonly List<string> komunikaty = new List<string>();
        protected readonly List<int> zamkniete = new List<int>();

        protected OknaBazyTestBase(ref bool utworzona)
        {
            // xUnit builds a new instance for each test, so the flag lets only the first instance
            // recreate the database and later ones just start it. Each derived class passes its
            // own static field, so each class gets one fresh database.
            if (!utworzona) { TestDatabase.Recreate(); utworzona = true; }
            else TestDatabase.Start();
            Messenger.Default.Register<Message>(this, m => komunikaty.Add(m.Text));
            Messenger.Default.Register<int>(this, "ZBH", k => zamkniete.Add(k));
        }

        public void Dispose() { Messenger.Default.Unregister(this); }

        /// <summary>What a list's ModifityCommand does before it sends the form's view type.</summary>
        protected static void edytuj(int id)
        {
            // Both fields are static, so they apply to the next form the locator builds, whichever
            // test asks for it.
            ZarzadzanieHotelemLocator.idModifitiedObject = id;
            ZarzadzanieHotelemLocator.isModifityVersion = true;
        }

        protected static List<T> szukaj<T>(WindowToDisplayData<T> lista, string tekst) where T : class
        {
            // The search text takes effect through RefreshCommand; the returned MainList is the
            // list after that refresh.
            lista.SearchText = tekst; lista.RefreshCommand.Execute(null); return lista.MainList;
        }

        protected static void usunPierwszy<T>(WindowToDisplayData<T> lista) where T : class
        {
            // RemoveCommand works on SelectedCollection; with nothing selected it only sends a
            // warning, as the employee test checks.
            lista.SelectedCollection.Add(lista.MainList[0]); lista.RemoveCommand.Execute(null);
        }
    }

    /// <summary>Jobs 10–14: employees, room standards, rooms, hotel operations, orders.</summary>
    public class ObslugaHoteluTests : OknaBazyTestBase
    {
        private static bool utworzona;
        public ObslugaHoteluTests() : base(ref utworzona) { }

        [Fact]
        public void EmployeeWithAddressIsAddedFoundEditedAndRemoved()
        {
            var lista = locator.WszyscyPracownicy;
            // Set before saving so that the reload the form triggers already filters by the new
            // PESEL and shows one row.
            lista.SearchText = "85030712345";
            var nowy = locator.NowyPracownik;
            nowy.Imie = "Zenobia"; nowy.Nazwisko = "Łęcka"; nowy.DataUrodzenia = new DateTime(1985, 3, 7); nowy.PESEL = "85030712345";
            // The document type is looked up by its display text in the form's DokumentyTozsamosci
            // pairs rather than by a fixed id.
            nowy.IdDokumentTozsamosci = nowy.DokumentyTozsamosci.Single(d => d.Value == "Paszport").Key; nowy.NumerDokumentu = "EA1";
            nowy.IdUprawnieniePracownika = 2; nowy.Miejscowosc = "Kraków"; nowy.KodPocztowy = "30-001"; nowy.IdWojewodztwo = 14;
            nowy.SaveCommand.Execute(null);
            var p = Assert.Single(lista.MainList);   // the open list reloads on the form's message
            Assert.Equal(new[] { "Łęcka", "Paszport", "Pracownik", "Kraków", "Małopolskie" },
                new[] { p.Nazwisko, p.DokumentTozsamosci, p.Uprawnienie, p.Miejscowosc, p.Wojewodztwo });

            edytuj(p.Id);
            var edycja = locator.NowyPracownik;   // loads the employee and the address
            // Changing both a name and a street checks that one save updates the employee and its
            // address, as the list shows below.
            edycja.Nazwisko = "Nowak"; edycja.Ulica = "Długa"; edycja.SaveCommand.Execute(null);
            Assert.Equal(new[] { "Nowak", "Długa" }, new[] { lista.MainList[0].Nazwisko, lista.MainList[0].Ulica });

            lista.RemoveCommand.Execute(null);   // nothing selected
            usunPierwszy(lista);
            Assert.Empty(lista.MainList);
            // Four texts in order: the add, the edit, the refused removal with nothing selected,
            // then the removal.
            Assert.Equal(new[] { "Zapisano pomyślnie", "Zmodyfikowano pomyślnie", "Aby usunąć elementy musisz je najpierw zaznaczyć",
                "Elementy usunięto pomyślnie" }, komunikaty);
            // The list is unregistered so it stops reloading on the messages of later tests.
            Messenger.Default.Unregister(lista);
        }

        [Fact]
        public void RoomStandardIsAddedEditedAndRemoved()
        {
            var nowy = locator.NowyStandardPokoju;
            nowy.Nazwa = "Apartament próbny"; nowy.IloscLuzek2 = 2; nowy.SaveCommand.Execute(null);
            var lista = locator.WszystkieStandardyPokoi;

            // The search text is lower case while the name starts with a capital, so matching
            // ignores case; the found row's id drives the edit.
            edytuj(Assert.Single(szukaj(lista, "apartament")).IdStandardPokoju);
            var edycja = locator.NowyStandardPokoju;
            edycja.Opis = "Dwa pokoje"; edycja.SaveCommand.Execute(null);
            Assert.Equal("Dwa pokoje", lista.MainList.Single().Opis);

            usunPierwszy(lista);
            Assert.Empty(lista.MainList);
            Assert.Equal(new[] { "Zapisano pomyślnie", "Zmodyfikowano pomyślnie", "Elementy usunięto pomyślnie" }, komunikaty);
            Messenger.Default.Unregister(lista);
        }

        [Fact]
        public void RoomListShowsTheRoomsWithTheirStandardAndSearches()
        {
            var lista = locator.WszystkiePokoje;
            // 140 rooms in all, 70 of them found by "p2"; "lux" finds 70 through the standard's
            // name rather than the room number.
            Assert.Equal(140, lista.MainList.Count);
            Assert.Equal("Standard trio", lista.MainList.Single(p => p.NumerPokoju == "P105").StandardNazwa);
            Assert.Equal(70, szukaj(lista, "p2").Count);
            Assert.Equal(70, szukaj(lista, "lux").Count);   // by the standard's name
            Messenger.Default.Unregister(lista);
        }

        [Fact]
        public void OperationsAndOrdersListsShowAndSearch()
        {
            Pracownik pracownik;
            // Status 2 is listed as "Rezerwacja potwierdzona" below; the operation has an employee
            // but no guest, which the list shows as "---".
            var operacja = new OperacjaHotelowa { Dostepnosc = true, IdStatusOperacjiHotelowej = 2, IloscDni = 3 };
            using (var db = new HotelDbContext())
            {
                pracownik = db.Pracownicy.First(p => p.Dostepnosc);
                operacja.IdPracownik = pracownik.IdPracownik;
                // The order references this room row, which references the operation, so adding
                // the order to the context also inserts the row and the operation.
                var pozycja = new OperacjaHotelowa_Pokoj { Dostepnosc = true, OperacjaHotelowa = operacja, IdPokoj = db.Pokoje.Single(p => p.NumerPokoju == "P237").IdPokoj };
                db.Zamowienia.Add(new Zamowienie { Dostepnosc = true, Data = DateTime.Today, Wartosc = 42.5m, OperacjaHotelowa_Pokoj = pozycja });
                db.SaveChanges();
            }

            var operacje = locator.WszystkieOperacjeHotelowe;   // a stay with no guest shows "---"
            var o = operacje.MainList.Single(x => x.Id == operacja.IdOperacjaHotelowa);
            Assert.Equal(new object[] { "Rezerwacja potwierdzona", pracownik.Imie + " " + pracownik.Nazwisko, "---", 3 },
                new object[] { o.Status, o.PracownikDane, o.GoscHotelowyDane, o.IloscDni });
            // The lower-cased surname must still find the operation, so employee data is searched
            // regardless of case.
            Assert.Contains(szukaj(operacje, pracownik.Nazwisko.ToLower()), x => x.Id == o.Id);
            Assert.DoesNotContain(szukaj(operacje, "anulowana"), x => x.Id == o.Id);

            var zamowienia = locator.WszystkieZamowienia;
            Assert.Equal(42.5m, Assert.Single(szukaj(zamowienia, "p237")).Wartosc);
            Assert.Empty(szukaj(zamowienia, "P999"));
            Messenger.Default.Unregister(operacje);
            Messenger.Default.Unregister(zamowienia);
        }

        [Fact]
        public void EmployeeAndStandardFormsRefuseBadData()
        {
            var nowy = locator.NowyPracownik;
            nowy.Imie = "Jan"; nowy.Nazwisko = "Kos"; nowy.DataUrodzenia = new DateTime(1990, 12, 1);
            nowy.IdDokumentTozsamosci = 1; nowy.NumerDokumentu = "X1"; nowy.IdUprawnieniePracownika = 2;
            // The birth date 1990-12-01 gives a PESEL starting 901201; this one starts 911201, so
            // the date check fails.
            nowy.PESEL = "91120112345";   // not the birth date
            Assert.Equal("Nieprawidłowy numer PESEL", nowy["PESEL"]);
            nowy.SaveCommand.Execute(null);
            // A form with errors is not saved: there is one refusal message, no "ZBH" close key
            // and no employee row.
            Assert.Equal(new[] { "Nie można zapisać formularza zawiarającego błędy" }, komunikaty);
            Assert.Empty(zamkniete);
            using (var db = new HotelDbContext())
                Assert.False(db.Pracownicy.Any(p => p.Nazwisko == "Kos"));

            nowy.NIP = "1234563219";      // wrong check digit (…218 is right)
            nowy.Email = "jan.kos@";   // no domain
            Assert.Equal("Nieprawidłowy numer NIP", nowy["NIP"]);
            Assert.Equal("To nie jest poprawny adres email", nowy["Email"]);

            var standard = locator.NowyStandardPokoju; standard.Nazwa = "apartament";
            Assert.Equal("To pole powinno rozpoczynać się od dużej litery.", standard["Nazwa"]);
        }
    }
}
