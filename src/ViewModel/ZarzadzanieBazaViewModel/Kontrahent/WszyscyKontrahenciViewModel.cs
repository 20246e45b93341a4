/*
 * Lists active contractors (Kontrahenci rows whose Dostepnosc is true) as KontrahentForView rows,
 * optionally filtered by SearchText, and acts on the rows selected in the grid. Removal is soft:
 * it clears Dostepnosc, saves, and sends a message whose token is this class's name. Add and
 * modify both ask the "ZBH" channel to open NowyKontrahentView; modify first stores the chosen id
 * and a modify flag in ZarzadzanieHotelemLocator for that view to read. sendData turns the
 * selection into key/value pairs in ChoiceStorage and closes the choice layer.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model.EntitiesForView;
using ZarzadzanieHotelem.Model.TypesForView;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.Kontrahent;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Kontrahent
{
    public class WszyscyKontrahenciViewModel : WindowToDisplayData<KontrahentForView>
    {
        public WszyscyKontrahenciViewModel(string title) :base(null)
        {
            this.Title = title;
        }

        /// <summary>
        /// Rows are never deleted; they only drop out of the list because loadMainList filters on
        /// Dostepnosc.
        /// </summary>
        protected override void removeElements()
        {
            try
            {
                if (SelectedCollection.Count > 0)
                {
                    foreach (var element in SelectedCollection)
                    {
                        // Find returns a tracked entity, so the flag change is saved by the single
                        // SaveChanges after the loop; an id no longer in the table makes Find
                        // return null and ends in the catch below.
                        var kontrahent = db.Kontrahenci.Find(element.Id);
                        kontrahent.Dostepnosc = false;
                        db.Entry(kontrahent).State = EntityState.Modified;
                    }
                    db.SaveChanges();

                    // The payload is null, so the message only signals that something changed to
                    // receivers registered under this class name as token.
                    Messenger.Default.Send<object>(null, typeof(WszyscyKontrahenciViewModel).Name);
                    //wysłanie informacji o usunięciu elementów
                    MessageBoxZH.ShowMessageBox("Elementy usunięto pomyślnie", TypeOfMessage.Information);
                }
                else
                {
                    MessageBoxZH.ShowMessageBox("Aby usunąć elementy musisz je najpierw zaznaczyć", TypeOfMessage.Tip);
                }
            }
            catch (Exception)
            {
                MessageBoxZH.ShowMessageBox("Wystąpił nieokreślony błąd podczas procesu usuwania elementów", TypeOfMessage.Error);
            }
        }

        /// <summary>
        /// The context is recreated on every load so queries read current rows instead of entities
        /// cached by the old context; any unsaved tracked changes are discarded with it.
        /// </summary>
        protected override void loadMainList()
        {

            db.Dispose();
            db = new HotelDbContext();
            // An empty search shows every active contractor.
            if (string.IsNullOrEmpty(SearchText))
            {
                MainList = db.Kontrahenci.Where(kontrahent => kontrahent.Dostepnosc)
                    .Select(kontrahent => new KontrahentForView
                    {
                        Id = kontrahent.IdKontrahent,
                        Dodatkowe = kontrahent.Adres.Dodatkowe,
                        DokumentTozsamosci = kontrahent.DokumentTozsamosci.Nazwa,
                        Email = kontrahent.Email,
                        Gmina = kontrahent.Adres.Gmina,
                        Imie = kontrahent.Imie,
                        KodPocztowy = kontrahent.Adres.KodPocztowy,
                        Kraj = kontrahent.Adres.Kraj,
                        Miejscowosc = kontrahent.Adres.Miejscowosc,
                        Nazwisko = kontrahent.Nazwisko,
                        NIP = kontrahent.NIP,
                        NumerDomu = kontrahent.Adres.NumerDomu,
                        NumerLokalu = kontrahent.Adres.NumerLokalu,
                        PESEL = kontrahent.PESEL,
                        Telefon = kontrahent.Telefon,
                        Ulica = kontrahent.Adres.Ulica,
                        Wojewodztwo = kontrahent.Adres.Wojewodztwo.Nazwa,
                        CzyFizyczna = kontrahent.CzyFizyczna,
                        DataUrodzenia = kontrahent.DataUrodzenia,
                        Nazwa = kontrahent.Nazwa,
                        NumerKonta = kontrahent.NumerKonta,
                        REGON = kontrahent.REGON
                    }).ToList();
            }
            else
            {
                // Because && binds tighter than ||, each of the five alternatives carries its own
                // Dostepnosc check, so removed rows never match. Only the column is upper-cased,
                // not SearchText: with Nazwisko "Kowalski", "KOW" matches "KOWALSKI" but "kow"
                // does not. The null checks keep ToUpper from running on empty columns.
                MainList = db.Kontrahenci.Where(kontrahent => kontrahent.Imie != null && kontrahent.Imie.ToUpper().Contains(SearchText) && kontrahent.Dostepnosc || kontrahent.Nazwisko != null && kontrahent.Nazwisko.ToUpper().Contains(SearchText) && kontrahent.Dostepnosc || kontrahent.Nazwa != null && kontrahent.Nazwa.ToUpper().Contains(SearchText) && kontrahent.Dostepnosc || kontrahent.PESEL != null && kontrahent.PESEL.ToUpper().Contains(SearchText) && kontrahent.Dostepnosc || kontrahent.REGON != null && kontrahent.REGON.ToUpper().Contains(SearchText) && kontrahent.Dostepnosc)
                    .Select(kontrahent => new KontrahentForView
                    {
                        Id = kontrahent.IdKontrahent,
                        Dodatkowe = kontrahent.Adres.Dodatkowe,
                        DokumentTozsamosci = kontrahent.DokumentTozsamosci.Nazwa,
                        Email = kontrahent.Email,
                        Gmina = kontrahent.Adres.Gmina,
                        Imie = kontrahent.Imie,
                        KodPocztowy = kontrahent.Adres.KodPocztowy,
                        Kraj = kontrahent.Adres.Kraj,
                        Miejscowosc = kontrahent.Adres.Miejscowosc,
                        Nazwisko = kontrahent.Nazwisko,
                        NIP = kontrahent.NIP,
                        NumerDomu = kontrahent.Adres.NumerDomu,
                        NumerLokalu = kontrahent.Adres.NumerLokalu,
                        PESEL = kontrahent.PESEL,
                        Telefon = kontrahent.Telefon,
                        Ulica = kontrahent.Adres.Ulica,
                        Wojewodztwo = kontrahent.Adres.Wojewodztwo.Nazwa,
                        CzyFizyczna = kontrahent.CzyFizyczna,
                        DataUrodzenia = kontrahent.DataUrodzenia,
                        Nazwa = kontrahent.Nazwa,
                        NumerKonta = kontrahent.NumerKonta,
                        REGON = kontrahent.REGON
                    }).ToList();
            }
        }

        protected override void add()
        {
            // The view type goes to the "ZBH" token; the locator flags are left untouched here.
            Messenger.Default.Send<Type>(typeof(NowyKontrahentView), "ZBH");
        }

        protected override void modyfity()
        { 
            // Exactly one row must be selected; with zero or several rows, two messages explain
            // why nothing opens.
            if (SelectedCollection.Count == 1)
            {
                // Both statics are set before the message is sent, so they are already in place
                // when NowyKontrahentView is opened.
                ZarzadzanieHotelemLocator.idModifitiedObject = SelectedCollection[0].Id;
                ZarzadzanieHotelemLocator.isModifityVersion = true;
                Messenger.Default.Send<Type>(typeof(NowyKontrahentView), "ZBH");
            }
            else
            {
                MessageBoxZH.ShowMessageBox("Nie można modyfikować kilku wierszy jednocześnie", TypeOfMessage.Information);
                MessageBoxZH.ShowMessageBox("Aby dokonać operacji modyfikacji elementu zaznacz jeden z elementów i kliknij przycisk \"Modyfikuj\"", TypeOfMessage.Tip);
            }
        }

        protected override void sendData()
        {
            List<KeyAndValue> data = new List<KeyAndValue>();
            // With nothing selected an empty list is still stored and the layer still closes.
            if (SelectedCollection.Count > 0)
            {
                foreach (var element in SelectedCollection)
                {
                    // Value is "Imie Nazwisko" for a natural person (Imie "A", Nazwisko "B" gives
                    // "A B") and Nazwa otherwise.
                    data.Add(new KeyAndValue()
                    {
                        Key = element.Id,
                        Value = element.CzyFizyczna ? element.Imie + " " + element.Nazwisko : element.Nazwa
                    });
                }
            }
            ChoiceStorage.ObjectFromChoice = data;
            // ChoiceStorage is filled before the close message is sent, so it already holds the
            // result when the close message goes out.
            Messenger.Default.Send<int>(1 ,"ChoiceLayerMSGClose");
        }
    }
}
