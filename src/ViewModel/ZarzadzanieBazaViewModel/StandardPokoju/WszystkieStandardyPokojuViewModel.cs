/*
 * Lists the room standards still marked available and drives adding, editing and removing them.
 * loadMainList rebuilds the context and queries rows with Dostepnosc true, optionally filtered by
 * SearchText. removeElements soft-deletes the selection by clearing that flag. add and modyfity
 * ask a recipient of the "ZBH" token to open the edit window, and modyfity first stores the
 * selected id and edit flag in static locator fields.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.ViewModel.Locators;
using ZarzadzanieHotelem.Model.Database;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.StandardPokoju;
using System.Data.Entity;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.StandardPokoju
{
    /// <summary>
    /// Pobiera wszystkie standardy pokojuu i zapewnia dostęp do wlasciwosci tego obiektu
    /// </summary>
    public class WszystkieStandardyPokojuViewModel : WindowToDisplayData<Model.Entities.StandardPokoju>
    {

        public WszystkieStandardyPokojuViewModel(string title):base(null)
        {
            Title = title;
        }

        #region Metody

        protected override void removeElements()
        {
            try
            {
                // Removal is a soft delete: rows stay in the table with Dostepnosc false and drop
                // out of loadMainList's filter; the selected entities are marked Modified in the
                // current context and saved in one SaveChanges call.
                if (SelectedCollection.Count > 0)
                {
                    foreach (Model.Entities.StandardPokoju item in SelectedCollection)
                    {
                        item.Dostepnosc = false;
                        db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                    }
                    db.SaveChanges();
                    Messenger.Default.Send<object>(null, typeof(WszystkieStandardyPokojuViewModel).Name);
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

        protected override void loadMainList()
        {
            // Disposing and recreating the context discards previously tracked entities, so each
            // reload reads current database values instead of cached instances.
            db.Dispose();
            db = new HotelDbContext();
            if (String.IsNullOrEmpty(SearchText))
            {
                MainList = db.StandardyPokoi.Where(standardPokoju => standardPokoju.Dostepnosc == true).ToList();
            }
            else
            {
                 // Both sides are upper-cased to make the substring match case-insensitive, e.g.
                 // the search "apart" matches "Apartament".
                 MainList = db.StandardyPokoi.Where(standardPokoju => standardPokoju.Dostepnosc == true && standardPokoju.Nazwa.ToUpper().Contains(SearchText.ToUpper()) ).ToList();
            }
        }

        protected override void add()
        {
            Messenger.Default.Send<Type>(typeof(NowyStandardPokojuView), "ZBH");
        }

        protected override void modyfity()
        {
            // Only exactly one selected row continues; zero or several rows both show the two
            // hints. The static id and edit flag are set before the message so the recipient that
            // builds the edit view can read them.
            if (SelectedCollection.Count == 1)
            {
                ZarzadzanieHotelemLocator.idModifitiedObject = SelectedCollection[0].IdStandardPokoju;
                ZarzadzanieHotelemLocator.isModifityVersion = true;

                Messenger.Default.Send<Type>(typeof(NowyStandardPokojuView), "ZBH");
            }
            else
            {
                MessageBoxZH.ShowMessageBox("Nie można modyfikować kilku wierszy jednocześnie", TypeOfMessage.Information);
                MessageBoxZH.ShowMessageBox("Aby dokonać operacji modyfikacji elementu zaznacz jeden z elementów i kliknij przycisk \"Modyfikuj\"", TypeOfMessage.Tip);
            }
        }

        #endregion Metody
    }//koniec klasy
}
