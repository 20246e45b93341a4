/*
 * Lists identity documents whose Dostepnosc flag is set, with a case-insensitive name search, and
 * handles adding, editing and removing them. Removing clears the flag instead of deleting rows.
 * Editing passes the selected id and an edit flag through static fields on
 * ZarzadzanieHotelemLocator, then requests NowyDokumentTozsamosciView under the "ZBH" token. Each
 * list load replaces the db context with a fresh HotelDbContext.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.DokumentTozsamosci;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.DokumentTozsamosci
{
    /// <summary>
    /// VM wszystkie okumenty tożsamości
    /// </summary>
    public class WszystkieDokumentyTozsamosciViewModel : WindowToDisplayData<Model.Entities.DokumentTozsamosci>
    {
        /// <summary>
        /// Konstruktor klasy
        /// </summary>
        /// <param name="title">Tytuł okna</param>
        public WszystkieDokumentyTozsamosciViewModel(string title)
            : base(null)
        {
            Title = title;
        }

        /// <summary>
        /// Usuwanie elementów
        /// </summary>
        protected override void removeElements()
        {
            // With nothing selected, only a tip is shown and the database is not touched.
            if (SelectedCollection.Count > 0)
            {
                try
                {
                    foreach (var item in SelectedCollection)
                    {
                        // Each selected row is looked up again by id in db, its flag is cleared,
                        // and it is marked modified. The row stays in the table but drops out of
                        // the Dostepnosc filter.
                        var dokument = db.DokumentyTozsamosci.Find(item.IdDokumentTozsamosci);
                        dokument.Dostepnosc = false;
                        db.Entry(dokument).State = System.Data.Entity.EntityState.Modified;
                    }
                    // A single SaveChanges commits all the flag changes together. Any exception in
                    // the loop or the save shows one generic error.
                    db.SaveChanges();
                    // This is the same token the edit window uses after saving.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send((object)null,
                                                                        typeof(WszystkieDokumentyTozsamosciViewModel).Name);
                    MessageBoxZH.ShowMessageBox("Elementy usunięto pomyślnie", TypeOfMessage.Information);
                }
                catch (Exception)
                {
                    MessageBoxZH.ShowMessageBox("Wystąpił nieokreślony błąd podczas procesu usuwania elementów",
                                                TypeOfMessage.Error);
                }
            }
            else
            { 
                MessageBoxZH.ShowMessageBox("Aby usunąć elementy musisz je najpierw zaznaczyć",
                                                TypeOfMessage.Tip);
            }
        }

        /// <summary>
        /// ładowanie głównej listy okien
        /// </summary>
        protected override void loadMainList()
        {
            // The old context is disposed and replaced on every load, so rows are read from the
            // database and not taken from entities the previous context was still tracking.
            db.Dispose();
            db = new HotelDbContext();
            if (string.IsNullOrEmpty(SearchText))
            {
                // A null or empty search lists all available documents.
                MainList = db.DokumentyTozsamosci.Where(dokumentTozsamosci => dokumentTozsamosci.Dostepnosc).ToList();
            }
            else
            {
                // The name and the search text are both upper-cased, so "pasz" matches "Paszport".
                MainList = db.DokumentyTozsamosci.Where(
                    dokumentTozsamosci => (dokumentTozsamosci.Dostepnosc && dokumentTozsamosci.Nazwa.ToUpper().Contains(SearchText.ToUpper()))).ToList();
            }
        }

        /// <summary>
        /// Dodawanie elementu
        /// </summary>
        protected override void add()
        {
            // Adding sends the same view type that editing sends, but it sets none of the locator
            // fields itself.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(typeof(NowyDokumentTozsamosciView), "ZBH");
        }


        /// <summary>
        /// Modyfkiacja elementu
        /// </summary>
        protected override void modyfity()
        {
            // Zero selected rows and several selected rows both end up in the else branch, and its
            // two messages are shown one after the other.
            if (SelectedCollection.Count == 1)
            {
                // Both locator fields are set before the message goes out, so they are in place
                // when the view opens.
                ZarzadzanieHotelemLocator.idModifitiedObject = SelectedCollection[0].IdDokumentTozsamosci;
                ZarzadzanieHotelemLocator.isModifityVersion = true;
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(typeof(NowyDokumentTozsamosciView), "ZBH");

            }
            else
            {
                MessageBoxZH.ShowMessageBox("Nie można modyfikować kilku wierszy jednocześnie",
                                                TypeOfMessage.Information);
                MessageBoxZH.ShowMessageBox("Aby dokonać operacji modyfikacji elementu zaznacz jeden z elementów i kliknij przycisk \"Modyfikuj\"",
                                                TypeOfMessage.Tip);
            }
        }
    }
}
