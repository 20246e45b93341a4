/*
 * Lists the VAT rates still marked available and handles adding, editing and removing them.
 * loadMainList recreates the context and loads rows with Dostepnosc true, filtered by a
 * case-insensitive name match when SearchText is set. removeElements clears that flag on each
 * selected rate and commits once. add and modyfity send the edit view's type under the "ZBH"
 * token, and modyfity first stores the chosen id and edit flag in static locator fields for the
 * recipient.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.ViewModel.Locators;
using ZarzadzanieHotelem.Model.Database;
using System.Data.Entity;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.StawkaVAT;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.StawkaVAT
{
    public class WszystkieStawkiVATViewModel : WindowToDisplayData<Model.Entities.StawkaVat>
    {
        public WszystkieStawkiVATViewModel(string title):base(null)
        {
            Title = title;
        }

        #region Metody

        protected override void removeElements()
        {
            // The selection check sits outside the try, so an empty selection only shows the tip;
            // any failure during lookup or save shows the generic error instead.
            if (SelectedCollection.Count > 0)
            {
                try
                {
                    Model.Entities.StawkaVat stawkaVAT;
                    foreach (Model.Entities.StawkaVat item in SelectedCollection)
                    {
                        // Each rate is looked up by id through Find, which returns the instance
                        // this context already tracks if present; its flag is then cleared and it
                        // is marked Modified, and all changes commit in the one SaveChanges below.
                        stawkaVAT = db.StawkiVat.Find(item.IdStawkaVat);
                        stawkaVAT.Dostepnosc = false;
                        db.Entry(stawkaVAT).State = System.Data.Entity.EntityState.Modified;
                    }
                    db.SaveChanges();
                    Messenger.Default.Send<object>(null, typeof(WszystkieStawkiVATViewModel).Name);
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
        }//koniec metody usuń rekordy

        protected override void loadMainList()
        {
            // A fresh context on each reload keeps entities tracked earlier from masking current
            // database values.
            db.Dispose();
            db = new HotelDbContext();

            if (String.IsNullOrEmpty(SearchText))
            {
                MainList = db.StawkiVat.Where(stawkaVAT => stawkaVAT.Dostepnosc == true).ToList();
            }
            else
            {
                // E.g. the SearchText "vat" matches the name "Stawka VAT" because both sides are
                // upper-cased before the substring test.
                MainList = db.StawkiVat.Where(stawkaVAT => stawkaVAT.Dostepnosc == true && stawkaVAT.Nazwa.ToUpper().Contains(SearchText.ToUpper())).ToList();
            }
        }//koniec metody Zaladuj liste

        protected override void add()
        {
            Messenger.Default.Send<Type>(typeof(NowaStawkaVATView), "ZBH");
        }//koniec metody wyświetla okno do dodawania nowychh elementów

        protected override void modyfity()
        {
            // Zero or several selected rows both fall through to the two messages; the id and flag
            // must be set before Send so the recipient sees them.
            if (SelectedCollection.Count == 1)
            {
                ZarzadzanieHotelemLocator.idModifitiedObject = SelectedCollection[0].IdStawkaVat;
                ZarzadzanieHotelemLocator.isModifityVersion = true;

                Messenger.Default.Send<Type>(typeof(NowaStawkaVATView), "ZBH");
            }//Koniec jesli tylko jeden element zaznaczony
            else
            {
                MessageBoxZH.ShowMessageBox("Nie można modyfikować kilku wierszy jednocześnie", TypeOfMessage.Information);
                MessageBoxZH.ShowMessageBox("Aby dokonać operacji modyfikacji elementu zaznacz jeden z elementów i kliknij przycisk \"Modyfikuj\"", TypeOfMessage.Tip);
            }
        }//koniec metody

        #endregion ///Koniec Metody
    }
}
