/*
 * Lists the available units of measure and handles their soft removal, search and handoff to the
 * editing window. loadMainList rebuilds the data context and fills MainList with rows whose
 * Dostepnosc flag is set, filtered by SearchText when it is not empty. removeElements clears that
 * flag on the selected rows and then sends a message with this class name as its token. add and
 * modyfity both send the NowaJednostaMiaryView type under the "ZBH" token; modyfity first stores
 * the selected id and an edit flag in static ZarzadzanieHotelemLocator fields.
 */
using System;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.JednostkaMiary;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.JednostkaMiary
{
    ///<summary>
    /// Klasa sluzaca do wyswietlania wszystkich dostepnych jednostek miary. Posiada wbudowana logike
    /// realizujaca zaznaczanie elementow, ich usuwanie i modyfikacje. Dodatkowo posiada funckjonalnosc pozwalajaca
    /// wyszukac odpowiedni obiekt.
    ///</summary>
    public class WszytkieJednostkiMiaryViewModel : WindowToDisplayData<Model.Entities.JednostkaMiary>
    {
        public WszytkieJednostkiMiaryViewModel(string title)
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
                    foreach (var jednostkaMiary in SelectedCollection)
                    {
                        // Each selected row is looked up again by id in db and only its Dostepnosc
                        // flag is cleared, so the row stays in the table but drops out of the
                        // filtered list.
                        Model.Entities.JednostkaMiary jednostkaMiaryDb = db.JednostkiMiary.Find(jednostkaMiary.IdJednostkaMiary);
                        jednostkaMiaryDb.Dostepnosc = false;
                        db.Entry(jednostkaMiaryDb).State = System.Data.Entity.EntityState.Modified;
                    }

                    // One save after the loop writes every flag together; if a lookup or the save
                    // throws, the catch shows the generic error and nothing is saved.
                    db.SaveChanges();
                    Messenger.Default.Send<object>(null, typeof (WszytkieJednostkiMiaryViewModel).Name);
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
            // The old context is disposed and replaced so the query reads current rows rather than
            // entities cached or changed in the previous context.
            db.Dispose();
            db = new HotelDbContext();
            if (String.IsNullOrEmpty(SearchText))
            {
                MainList =
                    (from jednostkaMiary in db.JednostkiMiary
                     where jednostkaMiary.Dostepnosc
                     select jednostkaMiary).ToList();
            }
            else
            {
                // Name and abbreviation are upper-cased in the query while SearchText is used as
                // given, so "KG" matches an abbreviation stored as "kg".
                MainList = (from jednostkaMiary in db.JednostkiMiary
                            where jednostkaMiary.Dostepnosc &&
                                (jednostkaMiary.Nazwa.ToUpper().Contains(SearchText) ||
                                 jednostkaMiary.Skrot.ToUpper().Contains(SearchText))
                            select jednostkaMiary).ToList();
            }
        }

        protected override void add()
        {
            Messenger.Default.Send(typeof(NowaJednostaMiaryView),"ZBH");
        }

        protected override void modyfity()
        {
            // An empty selection also falls into the else branch and gets the several-rows
            // message.
            if (SelectedCollection.Count == 1)
            {
                // The static fields are set before the message is sent, so they are already in
                // place for any recipient that opens the editing window.
                ZarzadzanieHotelemLocator.idModifitiedObject = SelectedCollection[0].IdJednostkaMiary;
                ZarzadzanieHotelemLocator.isModifityVersion = true;
                Messenger.Default.Send(typeof(NowaJednostaMiaryView),"ZBH");
            }
            else
            {
                MessageBoxZH.ShowMessageBox("Nie można modyfikować kilku wierszy jednocześnie", TypeOfMessage.Information);
                MessageBoxZH.ShowMessageBox("Aby dokonać operacji modyfikacji elementu zaznacz jeden z elementów i kliknij przycisk \"Modyfikuj\"", TypeOfMessage.Tip);
            }
        }
    }

}
