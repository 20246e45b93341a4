using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight.Messaging;
using Xunit;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.Tests
{
    /// <summary>Collects what the windows send: MessageBoxZH messages and "ZBH" close requests (window keys).</summary>
    internal sealed class Komunikaty : IDisposable
    {
        public readonly List<string> Teksty = new List<string>();
        public readonly List<int> Zamkniete = new List<int>();

        public Komunikaty()
        {
            Messenger.Default.Register<Message>(this, m => Teksty.Add(m.Text));
            Messenger.Default.Register<int>(this, "ZBH", k => Zamkniete.Add(k));
        }

        /// <summary>
        /// Lets view models run under Mono: MVVM Light's net40 RelayCommand names ICommand in PresentationCore
        /// (since .NET 4.5 it lives in System.dll, where PresentationCore forwards it), and its Messenger asks
        /// WPF's Dispatcher.BeginInvoke (not implemented in Mono) to schedule its cleanup unless already requested.
        /// </summary>
        public static void BezWpf()
        {
            if (przygotowane) return;
            przygotowane = true;
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => e.Name.StartsWith("PresentationCore,") ? typeof(System.Windows.Input.ICommand).Assembly : null;
            typeof(Messenger).GetField("_isCleanupRegistered", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Messenger.Default, true);
        }
        private static bool przygotowane;

        public string Ostatni { get { return Teksty.LastOrDefault(); } }

        public void Dispose() { Messenger.Default.Unregister(this); }
    }

    /// <summary>Jobs 10–14: employees, room standards, rooms, hotel operations, orders.</summary>
    public class ObslugaHoteluTests
    {
        private static bool utworzona;
        private readonly ZarzadzanieHotelemLocator locator = new ZarzadzanieHotelemLocator();

        public ObslugaHoteluTests()
        {
            Komunikaty.BezWpf();
            if (!utworzona) { TestDatabase.Recreate(); utworzona = true; }
            else TestDatabase.Start();
        }

        [Fact]
        public void EmployeeWithAddressIsAddedFoundEditedAndRemoved()
        {
            using (var k = new Komunikaty())
            {
                var lista = locator.WszyscyPracownicy;
                lista.SearchText = "85030712345";
                Assert.Empty(lista.MainList);

                var nowy = locator.NowyPracownik;
                nowy.Imie = "Zenobia"; nowy.Nazwisko = "Łęcka"; nowy.DataUrodzenia = new DateTime(1985, 3, 7);
                nowy.PESEL = "85030712345"; nowy.NIP = "1234563218"; nowy.Email = "z.lecka@hotel.example";
                nowy.IdDokumentTozsamosci = nowy.DokumentyTozsamosci.Single(d => d.Value == "Paszport").Key;
                nowy.NumerDokumentu = "EA123"; nowy.IdUprawnieniePracownika = nowy.UprawnieniaPracownika[1].Key;
                nowy.Miejscowosc = "Kraków"; nowy.KodPocztowy = "30-001"; nowy.IdWojewodztwo = 14;
                nowy.SaveCommand.Execute(null);
                Assert.Equal("Zapisano pomyślnie", k.Ostatni);
                Assert.Equal(nowy.ActiveKey, k.Zamkniete.Last());

                // the open list reloads on the form's message
                var p = Assert.Single(lista.MainList);
                Assert.Equal(new[] { "Łęcka", "Paszport", "Pracownik", "Kraków", "Małopolskie" },
                    new[] { p.Nazwisko, p.DokumentTozsamosci, p.Uprawnienie, p.Miejscowosc, p.Wojewodztwo });

                ZarzadzanieHotelemLocator.idModifitiedObject = p.Id;
                ZarzadzanieHotelemLocator.isModifityVersion = true;
                var edycja = locator.NowyPracownik;
                Assert.Equal("30-001", edycja.KodPocztowy);
                edycja.Nazwisko = "Nowak"; edycja.Ulica = "Długa";
                edycja.SaveCommand.Execute(null);
                Assert.Equal("Zmodyfikowano pomyślnie", k.Ostatni);
                Assert.Equal(new[] { "Nowak", "Długa" }, new[] { lista.MainList[0].Nazwisko, lista.MainList[0].Ulica });

                lista.RemoveCommand.Execute(null);
                Assert.Equal("Aby usunąć elementy musisz je najpierw zaznaczyć", k.Ostatni);
                lista.SelectedCollection.Add(lista.MainList[0]);
                lista.RemoveCommand.Execute(null);
                Assert.Equal("Elementy usunięto pomyślnie", k.Ostatni);
                Assert.Empty(lista.MainList);
                Messenger.Default.Unregister(lista);
            }
        }

        [Fact]
        public void RoomStandardIsAddedEditedAndRemoved()
        {
            using (var k = new Komunikaty())
            {
                var nowy = locator.NowyStandardPokoju;
                nowy.Nazwa = "Apartament próbny"; nowy.Opis = "Dwa pokoje"; nowy.IloscLuzek2 = 2; nowy.IloscDostawek = 1;
                nowy.SaveCommand.Execute(null);
                Assert.Equal("Zapisano pomyślnie", k.Ostatni);

                var lista = locator.WszystkieStandardyPokoi;
                Assert.Equal(13, lista.MainList.Count);
                lista.SearchText = "apartament";
                lista.RefreshCommand.Execute(null);
                var s = Assert.Single(lista.MainList);

                ZarzadzanieHotelemLocator.idModifitiedObject = s.IdStandardPokoju;
                ZarzadzanieHotelemLocator.isModifityVersion = true;
                var edycja = locator.NowyStandardPokoju;
                Assert.Equal(2, edycja.IloscLuzek2);
                edycja.Opis = "Trzy pokoje";
                edycja.SaveCommand.Execute(null);
                Assert.Equal("Trzy pokoje", lista.MainList.Single().Opis);

                lista.SelectedCollection.Add(lista.MainList[0]);
                lista.RemoveCommand.Execute(null);
                Assert.Equal("Elementy usunięto pomyślnie", k.Ostatni);
                Assert.Empty(lista.MainList);
                Messenger.Default.Unregister(lista);
            }
        }

        [Fact]
        public void RoomListShowsTheRoomsWithTheirStandardAndSearches()
        {
            var lista = locator.WszystkiePokoje;
            Assert.Equal(140, lista.MainList.Count);
            var p105 = lista.MainList.Single(p => p.NumerPokoju == "P105");
            Assert.Equal(new object[] { 1, "Standard trio", 3 }, new object[] { p105.Pietro, p105.StandardNazwa, p105.IloscLuzek1 });

            lista.SearchText = "p2";
            lista.RefreshCommand.Execute(null);
            Assert.Equal(70, lista.MainList.Count);
            lista.SearchText = "lux";   // also by the standard's name
            lista.RefreshCommand.Execute(null);
            Assert.Equal(70, lista.MainList.Count);
            Messenger.Default.Unregister(lista);
        }

        [Fact]
        public void OperationsAndOrdersListsShowAndSearch()
        {
            int idOperacji;
            using (var db = new HotelDbContext())
            {
                var pracownik = db.Pracownicy.First(p => p.Dostepnosc);
                var operacja = new OperacjaHotelowa
                {
                    Dostepnosc = true, IdStatusOperacjiHotelowej = 2, IdGoscHotelowy = db.GoscieHotelowi.First().IdGoscHotelowy,
                    IdPracownik = pracownik.IdPracownik, DataRezerwacji = DateTime.Today, IloscDni = 3,
                    DataRozpoczeciaPobytu = DateTime.Today.AddDays(10), DataZakonczeniaPobytu = DateTime.Today.AddDays(13)
                };
                db.OperacjeHotelowe.Add(operacja);
                var pozycja = new OperacjaHotelowa_Pokoj { Dostepnosc = true, OperacjaHotelowa = operacja, IdPokoj = db.Pokoje.Single(p => p.NumerPokoju == "P237").IdPokoj };
                db.Zamowienia.Add(new Zamowienie { Dostepnosc = true, Data = DateTime.Today, Wartosc = 42.5m, OperacjaHotelowa_Pokoj = pozycja });
                db.SaveChanges();
                idOperacji = operacja.IdOperacjaHotelowa;

                var operacje = locator.WszystkieOperacjeHotelowe;
                var o = operacje.MainList.Single(x => x.Id == idOperacji);
                Assert.Equal(new object[] { "Rezerwacja potwierdzona", pracownik.Imie + " " + pracownik.Nazwisko, 3 },
                    new object[] { o.Status, o.PracownikDane, o.IloscDni });
                operacje.SearchText = pracownik.Nazwisko.ToLower();
                operacje.RefreshCommand.Execute(null);
                Assert.Contains(operacje.MainList, x => x.Id == idOperacji);
                operacje.SearchText = "anulowana";
                operacje.RefreshCommand.Execute(null);
                Assert.DoesNotContain(operacje.MainList, x => x.Id == idOperacji);
                Messenger.Default.Unregister(operacje);
            }

            var zamowienia = locator.WszystkieZamowienia;
            Assert.Contains(zamowienia.MainList, z => z.Pokoj == "P237" && z.Wartosc == 42.5m);
            zamowienia.SearchText = "p237";
            zamowienia.RefreshCommand.Execute(null);
            Assert.Single(zamowienia.MainList);
            zamowienia.SearchText = "P999";
            zamowienia.RefreshCommand.Execute(null);
            Assert.Empty(zamowienia.MainList);
            Messenger.Default.Unregister(zamowienia);
        }

        [Fact]
        public void EmployeeAndStandardFormsRefuseBadData()
        {
            using (var k = new Komunikaty())
            {
                var nowy = locator.NowyPracownik;
                nowy.Imie = "Jan"; nowy.Nazwisko = "Kos"; nowy.DataUrodzenia = new DateTime(1990, 12, 1);
                nowy.IdDokumentTozsamosci = 1; nowy.NumerDokumentu = "X1"; nowy.IdUprawnieniePracownika = 2;
                nowy.PESEL = "90120112345";
                Assert.True(string.IsNullOrEmpty(nowy["PESEL"]));

                nowy.PESEL = "91120112345";   // not the birth date
                Assert.Equal("Nieprawidłowy numer PESEL", nowy["PESEL"]);
                nowy.SaveCommand.Execute(null);
                Assert.Equal("Nie można zapisać formularza zawiarającego błędy", k.Ostatni);
                Assert.Empty(k.Zamkniete);

                nowy.NIP = "1234563219";      // wrong check digit
                nowy.Email = "jan.kos@";
                nowy.KodPocztowy = "301";
                nowy.Imie = "jan";
                Assert.Equal("Nieprawidłowy numer NIP", nowy["NIP"]);
                Assert.Equal("To nie jest poprawny adres email", nowy["Email"]);
                Assert.StartsWith("Niepoprawny format kodu pocztowego", nowy["KodPocztowy"]);
                Assert.Equal("Imię powinno rozpoczynać się od dużej litery.", nowy["Imie"]);
                nowy.IdUprawnieniePracownika = 0;
                Assert.Equal("Pole Rodzaj uprawnienia jest wymagane", nowy["IdUprawnieniePracownika"]);

                var standard = locator.NowyStandardPokoju;
                Assert.Equal("Pole Nazwa jest wymagane", standard["Nazwa"]);
                standard.Nazwa = "apartament";
                Assert.Equal("To pole powinno rozpoczynać się od dużej litery.", standard["Nazwa"]);
            }
            using (var db = new HotelDbContext())
                Assert.False(db.Pracownicy.Any(p => p.Nazwisko == "Kos"));
        }
    }
}
