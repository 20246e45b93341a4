using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using Xunit;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.Tests
{
    /// <summary>Jobs 15–18: units of measure, identity documents, goods/services categories, goods/services.</summary>
    public class ElementarzTests
    {
        private static bool utworzona;
        private readonly ZarzadzanieHotelemLocator locator = new ZarzadzanieHotelemLocator();

        public ElementarzTests()
        {
            Komunikaty.BezWpf();
            if (!utworzona) { TestDatabase.Recreate(); utworzona = true; }
            else TestDatabase.Start();
        }

        private static void edytuj(int id)
        {
            ZarzadzanieHotelemLocator.idModifitiedObject = id;
            ZarzadzanieHotelemLocator.isModifityVersion = true;
        }

        [Fact]
        public void UnitOfMeasureIsAddedFoundEditedAndRemoved()
        {
            using (var k = new Komunikaty())
            {
                var lista = locator.WszystkieJednostkiMiary;
                lista.SearchText = "godz";
                Assert.Empty(lista.MainList);

                var nowa = locator.NowaJednostkaMiary;
                nowa.Nazwa = "Roboczogodzina"; nowa.Skrot = "rbh";
                nowa.SaveCommand.Execute(null);
                var j = Assert.Single(lista.MainList);

                edytuj(j.IdJednostkaMiary);
                var edycja = locator.NowaJednostkaMiary;
                Assert.Equal("rbh", edycja.Skrot);
                edycja.Skrot = "r-h";
                edycja.SaveCommand.Execute(null);
                Assert.Equal("r-h", lista.MainList.Single().Skrot);

                lista.SelectedCollection.Add(lista.MainList[0]);
                lista.RemoveCommand.Execute(null);
                Assert.Empty(lista.MainList);
                Assert.Equal(new[] { "Zapisano pomyślnie", "Zmodyfikowano pomyślnie", "Elementy usunięto pomyślnie" }, k.Teksty);
                Assert.Equal(new[] { nowa.ActiveKey, edycja.ActiveKey }, k.Zamkniete);
                Messenger.Default.Unregister(lista);
            }
        }

        [Fact]
        public void IdentityDocumentIsAddedFoundEditedAndRemoved()
        {
            var lista = locator.WszystkieDokumentyTozsamosci;
            Assert.Contains(lista.MainList, d => d.Nazwa == "Paszport");
            lista.SearchText = "legitymacja";

            var nowy = locator.NowyDokumentTozsamosci;
            nowy.Nazwa = "Legitymacja szkolna";
            nowy.SaveCommand.Execute(null);
            var d1 = Assert.Single(lista.MainList);

            edytuj(d1.IdDokumentTozsamosci);
            var edycja = locator.NowyDokumentTozsamosci;
            edycja.Nazwa = "Legitymacja studencka";
            edycja.SaveCommand.Execute(null);
            Assert.Equal("Legitymacja studencka", lista.MainList.Single().Nazwa);
            // the employee form offers it
            Assert.Contains(locator.NowyPracownik.DokumentyTozsamosci, d => d.Key == d1.IdDokumentTozsamosci);

            lista.SelectedCollection.Add(lista.MainList[0]);
            lista.RemoveCommand.Execute(null);
            Assert.Empty(lista.MainList);
            Assert.DoesNotContain(locator.NowyPracownik.DokumentyTozsamosci, d => d.Key == d1.IdDokumentTozsamosci);
            Messenger.Default.Unregister(lista);
        }

        [Fact]
        public void CategoryIsAddedFoundEditedAndRemoved()
        {
            var lista = locator.WszystkieKategorieTowarUsluga;
            lista.SearchText = "MINIBAR";

            var nowa = locator.NowaKategoriaTowarUsluga;
            nowa.Nazwa = "Minibar";
            nowa.SaveCommand.Execute(null);
            var kat = Assert.Single(lista.MainList);
            Assert.Contains(locator.NowyTowarUsluga.Kategoria, x => x.Key == kat.IdKategoriaTowarUsluga);

            edytuj(kat.IdKategoriaTowarUsluga);
            var edycja = locator.NowaKategoriaTowarUsluga;
            edycja.Nazwa = "Minibar w pokoju";
            edycja.SaveCommand.Execute(null);
            Assert.Equal("Minibar w pokoju", lista.MainList.Single().Nazwa);

            lista.SelectedCollection.Add(lista.MainList[0]);
            lista.RemoveCommand.Execute(null);
            Assert.Empty(lista.MainList);
            Assert.DoesNotContain(locator.NowyTowarUsluga.Kategoria, x => x.Key == kat.IdKategoriaTowarUsluga);
            Messenger.Default.Unregister(lista);
        }

        [Fact]
        public void GoodOrServiceIsAddedFoundEditedAndRemoved()
        {
            var kategoria = locator.NowaKategoriaTowarUsluga;
            kategoria.Nazwa = "Napoje";
            kategoria.SaveCommand.Execute(null);

            var lista = locator.WszystkieTowaryUslugi;
            lista.SearchText = "Woda mineralna";
            Assert.Empty(lista.MainList);

            var nowy = locator.NowyTowarUsluga;
            nowy.Nazwa = "Woda mineralna"; nowy.PKWiU = "11.07.19"; nowy.Opis = "0,5 l";
            nowy.IdKategoriaTowarUsluga = nowy.Kategoria.Last(x => x.Value == "Napoje").Key;
            nowy.IdJednostkaMiary = nowy.JednostkiMiary.Single(x => x.Value == "Sztuka").Key;
            nowy.IdTypTowaruUslugi = nowy.TypTowaruUslugi.Single(x => x.Value == "Towar").Key;
            nowy.SaveCommand.Execute(null);
            var t = Assert.Single(lista.MainList);
            Assert.Equal(new[] { "Napoje", "Towar", "Sztuka", "11.07.19" }, new[] { t.Kategoria, t.Typ, t.JednostkaMiary, t.KPWiU });

            edytuj(t.Id);
            var edycja = locator.NowyTowarUsluga;
            Assert.Equal("0,5 l", edycja.Opis);
            edycja.Opis = "1,5 l";
            edycja.SaveCommand.Execute(null);
            Assert.Equal("1,5 l", lista.MainList.Single().Opis);

            lista.SelectedCollection.Add(lista.MainList[0]);
            lista.RemoveCommand.Execute(null);
            Assert.Empty(lista.MainList);
            Messenger.Default.Unregister(lista);
        }

        [Fact]
        public void ElementarzFormsRefuseMissingData()
        {
            using (var k = new Komunikaty())
            {
                var jednostka = locator.NowaJednostkaMiary;
                jednostka.Nazwa = "Paczka";
                Assert.Equal("Pole Skrót jest wymagane", jednostka["Skrot"]);
                jednostka.SaveCommand.Execute(null);
                Assert.Equal("Nie można zapisać formularza zawiarającego błędy", k.Ostatni);
                Assert.Empty(k.Zamkniete);

                Assert.Equal("Pole Nazwa jest wymagane", locator.NowyDokumentTozsamosci["Nazwa"]);
                Assert.Equal("Pole Nazwa jest wymagane", locator.NowaKategoriaTowarUsluga["Nazwa"]);

                var towar = locator.NowyTowarUsluga;
                towar.Nazwa = "Ręcznik"; towar.PKWiU = "13.92.14"; towar.IdTypTowaruUslugi = 1; towar.IdKategoriaTowarUsluga = 1;
                Assert.Equal("Pole Jednostka miary jest wymagane", towar["IdJednostkaMiary"]);
                towar.SaveCommand.Execute(null);
                Assert.Equal("Nie można zapisać formularza zawiarającego błędy", k.Ostatni);
            }
            using (var db = new HotelDbContext())
                Assert.False(db.JednostkiMiary.Any(j => j.Nazwa == "Paczka") || db.TowaryUslugi.Any(t => t.Nazwa == "Ręcznik"));
        }
    }
}
