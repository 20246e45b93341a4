/*
 * Lists the available product/service categories and handles their soft removal, search and
 * handoff to the editing window. loadMainList recreates the data context and fills MainList with
 * rows whose Dostepnosc flag is set, filtered by name when SearchText is not empty. removeElements
 * clears that flag on the selected rows and then sends a message under this class's name. add and
 * modyfity send the NowaKategoriaTowarUslugaView type with the "ZBH" token; modyfity first stores
 * the selected id and an edit flag in static ZarzadzanieHotelemLocator fields.
 */
using System;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.KategoriaTowarUsluga;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.KategoriaTowarUsluga
{
    ///<summary>
    /// Klasa sluzaca do wyswietlania wszystkich dostepnych kategorii towaru usługi.
    ///Posiada wbudowana logike realizujaca zaznaczanie elementow, ich usuwanie i modyfikacje.
    ///Dodatkowo posiada funckjonalnosc pozwalajaca wyszukac odpowiedni obiekt.
    ///</summary>
    public class WszystkieKategorieTowarUslugiViewModel : WindowToDisplayData<Model.Entities.KategoriaTowarUsluga>
    {
        public WszystkieKategorieTowarUslugiViewModel(string title)
            : base(null)
        {
            Title = title;
        }

        protected override void removeElements()
        {
            if (SelectedCollection.Count > 0)
            {
                try
                {

                    foreach (var kategoriaTowarUsluga in SelectedCollection)
                    {
                        // Each selection is looked up again by id in db and only its Dostepnosc
                        // flag is cleared, so removal hides the category instead of deleting the
                        // row.
                        Model.Entities.KategoriaTowarUsluga kategoriaTowarUslugaDb = db.KategorieTowaryUslugi.Find(kategoriaTowarUsluga.IdKategoriaTowarUsluga);
                        kategoriaTowarUslugaDb.Dostepnosc = false;
                        db.Entry(kategoriaTowarUslugaDb).State = System.Data.Entity.EntityState.Modified;
                    }

                    // Saving once after the loop writes all flags in one call; an exception in the
                    // loop skips the save and lands in the catch.
                    db.SaveChanges();
                    Messenger.Default.Send<object>(null, typeof(WszystkieKategorieTowarUslugiViewModel).Name);
                    MessageBoxZH.ShowMessageBox("Elementy usunięto pomyślnie", TypeOfMessage.Information);
                }
                catch (Exception)
                {
                    MessageBoxZH.ShowMessageBox("Wystąpił nieokreślony błąd podczas procesu usuwania elementów", TypeOfMessage.Error);
                }
            }
            else
            {
                MessageBoxZH.ShowMessageBox("Aby usunąć elementy musisz je najpierw zaznaczyć", TypeOfMessage.Tip);
            }
        }

        protected override void loadMainList()
        {
            // Disposing and recreating the context makes the query read current data rather than
            // entities cached or changed by the earlier context.
            db.Dispose();
            db = new HotelDbContext();
            if (String.IsNullOrEmpty(SearchText))
            {
                MainList =
                    (from katTowarUsluga in db.KategorieTowaryUslugi
                     where katTowarUsluga.Dostepnosc
                     select katTowarUsluga).ToList();
            }
            else
            {
                // Only the name is searched; it is upper-cased in the query while SearchText is
                // used as given, so "NAP" matches "Napoje".
                MainList = (from katTowarUsluga in db.KategorieTowaryUslugi
                            where katTowarUsluga.Dostepnosc &&                                        
                                katTowarUsluga.Nazwa.ToUpper().Contains(SearchText) 
                            select katTowarUsluga).ToList();
            }
        }

        protected override void add()
        {
            Messenger.Default.Send(typeof(NowaKategoriaTowarUslugaView), "ZBH");
        }

        protected override void modyfity()
        {
            // Zero selected rows also takes the else branch and shows the several-rows message.
            if (SelectedCollection.Count == 1)
            {
                // The id and edit flag are stored before the message is sent, so they are already
                // set for any recipient that opens the editing window.
                ZarzadzanieHotelemLocator.idModifitiedObject = SelectedCollection[0].IdKategoriaTowarUsluga;
                ZarzadzanieHotelemLocator.isModifityVersion = true;
                Messenger.Default.Send(typeof(NowaKategoriaTowarUslugaView), "ZBH");
            }
            else
            {
                MessageBoxZH.ShowMessageBox("Nie można modyfikować kilku wierszy jednocześnie", TypeOfMessage.Information);
                MessageBoxZH.ShowMessageBox("Aby dokonać operacji modyfikacji elementu zaznacz jeden z elementów i kliknij przycisk \"Modyfikuj\"", TypeOfMessage.Tip);
            }
        }
    }

}
