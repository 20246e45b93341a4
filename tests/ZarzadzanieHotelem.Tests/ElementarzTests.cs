/*
 * Tests the simple dictionaries: units of measure, identity documents, goods and services
 * categories, and goods and services, each driven through the forms and lists the locator hands
 * out. A typical test filters a list first, then saves, edits and removes through forms. It checks
 * that the list follows each step without a refresh, and that new or removed entries appear in, or
 * leave, the lookup lists of other forms. The messages and closed forms gathered by the shared
 * base class are compared as whole sequences, so an extra one fails the test.
 */
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using Xunit;

namespace ZarzadzanieHotelem.Tests
{
    /// <summary>Jobs 15–18: units of measure, identity documents, goods/services categories, goods/services.</summary>
    public class ElementarzTests : OknaBazyTestBase
    {
        /// <summary>
        /// Static per class and passed by reference, so the base constructor reads and sets this
        /// class's own flag instead of one shared by every derived test class.
        /// </summary>
        private static bool utworzona;
        public ElementarzTests() : base(ref utworzona) { }

        [Fact]
        public void UnitOfMeasureIsAddedFoundEditedAndRemoved()
        {
            var lista = locator.WszystkieJednostkiMiary;
            // The filter is set before anything is saved; "godz" matches inside "Roboczogodzina".
            lista.SearchText = "godz";
            var nowa = locator.NowaJednostkaMiary;
            nowa.Nazwa = "Roboczogodzina"; nowa.Skrot = "rbh"; nowa.SaveCommand.Execute(null);

            // After edytuj, the next form taken from the locator edits that row, which the
            // "Zmodyfikowano" message confirms.
            edytuj(Assert.Single(lista.MainList).IdJednostkaMiary);
            var edycja = locator.NowaJednostkaMiary;
            edycja.Skrot = "r-h"; edycja.SaveCommand.Execute(null);
            Assert.Equal("r-h", lista.MainList.Single().Skrot);

            usunPierwszy(lista);
            Assert.Empty(lista.MainList);
            // One message per step, in order; any other message, such as a refusal, would break
            // this equality.
            Assert.Equal(new[] { "Zapisano pomyślnie", "Zmodyfikowano pomyślnie", "Elementy usunięto pomyślnie" }, komunikaty);
            // Each successful save closed its form, and the two ActiveKey values appear in save
            // order.
            Assert.Equal(new[] { nowa.ActiveKey, edycja.ActiveKey }, zamkniete);
            // The list is registered with the process-wide messenger, so it is unregistered here
            // to stop later tests' saves from reaching it.
            Messenger.Default.Unregister(lista);
        }

        [Fact]
        public void IdentityDocumentIsAddedEditedAndRemovedAndOfferedToTheEmployeeForm()
        {
            var lista = locator.WszystkieDokumentyTozsamosci;
            // Lower-case text finds "Legitymacja szkolna", so the search ignores case. The renamed
            // "Legitymacja studencka" still contains it, which keeps Single valid after the edit.
            lista.SearchText = "legitymacja";
            var nowy = locator.NowyDokumentTozsamosci; nowy.Nazwa = "Legitymacja szkolna"; nowy.SaveCommand.Execute(null);
            int id = Assert.Single(lista.MainList).IdDokumentTozsamosci;
            // A form created after the save already offers the new document among its choices.
            Assert.Contains(locator.NowyPracownik.DokumentyTozsamosci, d => d.Key == id);

            edytuj(id);
            var edycja = locator.NowyDokumentTozsamosci; edycja.Nazwa = "Legitymacja studencka"; edycja.SaveCommand.Execute(null);
            Assert.Equal("Legitymacja studencka", lista.MainList.Single().Nazwa);

            usunPierwszy(lista);
            Assert.Empty(lista.MainList);
            // A removed document is no longer offered to a newly created employee form.
            Assert.DoesNotContain(locator.NowyPracownik.DokumentyTozsamosci, d => d.Key == id);
            Messenger.Default.Unregister(lista);
        }

        [Fact]
        public void CategoryIsAddedEditedAndRemovedAndOfferedToTheGoodsForm()
        {
            var lista = locator.WszystkieKategorieTowarUsluga;
            // Upper-case "MINIBAR" matches "Minibar" and later "Minibar w pokoju", so the row
            // stays in the filtered list through the edit.
            lista.SearchText = "MINIBAR";
            var nowa = locator.NowaKategoriaTowarUsluga; nowa.Nazwa = "Minibar"; nowa.SaveCommand.Execute(null);
            int id = Assert.Single(lista.MainList).IdKategoriaTowarUsluga;
            Assert.Contains(locator.NowyTowarUsluga.Kategoria, x => x.Key == id);

            edytuj(id);
            var edycja = locator.NowaKategoriaTowarUsluga; edycja.Nazwa = "Minibar w pokoju"; edycja.SaveCommand.Execute(null);
            Assert.Equal("Minibar w pokoju", lista.MainList.Single().Nazwa);

            usunPierwszy(lista);
            Assert.Empty(lista.MainList);
            Assert.DoesNotContain(locator.NowyTowarUsluga.Kategoria, x => x.Key == id);
            Messenger.Default.Unregister(lista);
        }

        [Fact]
        public void GoodOrServiceIsAddedFoundEditedAndRemoved()
        {
            // The category is saved first so that the search below can reach the good through its
            // category: "Woda mineralna" itself does not contain "napoje".
            var kategoria = locator.NowaKategoriaTowarUsluga; kategoria.Nazwa = "Napoje"; kategoria.SaveCommand.Execute(null);
            var lista = locator.WszystkieTowaryUslugi;
            lista.SearchText = "napoje";   // by name, category, unit or type

            var nowy = locator.NowyTowarUsluga;
            nowy.Nazwa = "Woda mineralna"; nowy.PKWiU = "11.07.19"; nowy.Opis = "0,5 l";
            // Keys are picked by display text from the form's own lookup lists; "Sztuka" and
            // "Towar" must exist in the seeded data, or Single throws.
            nowy.IdKategoriaTowarUsluga = nowy.Kategoria.Single(x => x.Value == "Napoje").Key;
            nowy.IdJednostkaMiary = nowy.JednostkiMiary.Single(x => x.Value == "Sztuka").Key;
            nowy.IdTypTowaruUslugi = nowy.TypTowaruUslugi.Single(x => x.Value == "Towar").Key;
            nowy.SaveCommand.Execute(null);
            var t = Assert.Single(lista.MainList);
            // The list row shows type and unit by name, and its KPWiU property carries the value
            // set as PKWiU on the form.
            Assert.Equal(new[] { "Woda mineralna", "Towar", "Sztuka", "11.07.19" }, new[] { t.Nazwa, t.Typ, t.JednostkaMiary, t.KPWiU });

            edytuj(t.Id);
            var edycja = locator.NowyTowarUsluga;
            edycja.Opis = "1,5 l"; edycja.SaveCommand.Execute(null);
            Assert.Equal("1,5 l", lista.MainList.Single().Opis);

            usunPierwszy(lista);
            Assert.Empty(lista.MainList);
            Messenger.Default.Unregister(lista);
        }

        [Fact]
        public void ElementarzFormsRefuseMissingData()
        {
            var jednostka = locator.NowaJednostkaMiary;
            jednostka.Nazwa = "Paczka";
            // The indexer returns the validation message for a property, so the error is visible
            // before any save is tried.
            Assert.Equal("Pole Skrót jest wymagane", jednostka["Skrot"]);
            jednostka.SaveCommand.Execute(null);
            // Fresh forms report the missing name at once; these two forms are only inspected,
            // never saved.
            Assert.Equal("Pole Nazwa jest wymagane", locator.NowyDokumentTozsamosci["Nazwa"]);
            Assert.Equal("Pole Nazwa jest wymagane", locator.NowaKategoriaTowarUsluga["Nazwa"]);

            var towar = locator.NowyTowarUsluga;
            // Every required field is set except the unit of measure, so that field is the only
            // one reported.
            towar.Nazwa = "Ręcznik"; towar.PKWiU = "13.92.14"; towar.IdTypTowaruUslugi = 1; towar.IdKategoriaTowarUsluga = 1;
            Assert.Equal("Pole Jednostka miary jest wymagane", towar["IdJednostkaMiary"]);
            towar.SaveCommand.Execute(null);
            // Exactly two refusals, one for each attempted save, and the count ignores other
            // messages.
            Assert.Equal(2, komunikaty.Count(t => t == "Nie można zapisać formularza zawiarającego błędy"));
            // A refused save closes no form.
            Assert.Empty(zamkniete);
        }
    }
}
