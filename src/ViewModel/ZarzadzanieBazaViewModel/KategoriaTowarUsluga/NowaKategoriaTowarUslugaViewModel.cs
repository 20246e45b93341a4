/*
 * Edits one product/service category, either loaded by id for modification or created fresh for
 * adding. The Nazwa property reads and writes the wrapped item directly, and getError validates it
 * as required. save marks the item Modified or Added, saves it, and notifies the category list
 * view model through its class-name token. It then closes the window.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.KategoriaTowarUsluga
{
    ///<summary>
    /// Klasa sluzaca do tworzenia nowej lub modyfikacji/edytowania istniejacej kategorii. Posiada wbudowana
    /// logike walidacyjna odmawiajaca dodania lub modyfikacji kategorii.
    ///</summary>
    public class NowaKategoriaTowarUslugaViewModel : WindowToChangeDataViewModel<Model.Entities.KategoriaTowarUsluga>
    {
        public NowaKategoriaTowarUslugaViewModel(bool isModifityVersion, int idMofyditiedObject, string title)
        {
            Title = title;
            this.isModifityVersion = isModifityVersion;

            if (isModifityVersion)
            {
                item = db.KategorieTowaryUslugi.Find(idMofyditiedObject);
            }
            else
            {
                item = new Model.Entities.KategoriaTowarUsluga();
            }
        }

        //PROPERTIES
        #region Nazwa

        public const string NazwaPropertyName = "Nazwa";

        public String Nazwa
        {
            get { return item.Nazwa; }
            set
            {
                // Assigning an equal value returns early, so no change notifications are raised.
                if (item.Nazwa == value)
                {
                    return;
                }

                RaisePropertyChanging(NazwaPropertyName);
                item.Nazwa = value;
                RaisePropertyChanged(NazwaPropertyName);
            }

        }
        #endregion

        //METHODS

        protected override void save()
        {
            try
            {
                if (isModifityVersion)
                {
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                }
                else
                {
                    // Only new categories get Dostepnosc set here, so they appear in the list,
                    // which shows only available rows; a modified item keeps its stored flag.
                    item.Dostepnosc = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Added;
                }

                db.SaveChanges();
                // The message carries no payload; the list view model's class name is the token,
                // the same one that class sends after its own removals.
                Messenger.Default.Send<object>(null, typeof (WszystkieKategorieTowarUslugiViewModel).Name);
                if (isModifityVersion)
                    MessageBoxZH.ShowMessageBox("Zmodyfikowano pomyślnie", TypeOfMessage.Information);
                else
                    MessageBoxZH.ShowMessageBox("Zapisano pomyślnie", TypeOfMessage.Information);
                // close runs only after a successful save; on an exception the window stays open
                // with the entered data.
                close();
            }

            catch (Exception)
            {
                MessageBoxZH.ShowMessageBox("Nie zapisano elementu z powodu nieokreslonych błędów", TypeOfMessage.Error);
            }
        }

        protected override string getError(string propertyName)
        {
            string toReturn = "";
            switch (propertyName)
            {
                case NazwaPropertyName:
                    // IsRequired's result is appended to the empty string; any other property name
                    // returns null instead of an empty string.
                    toReturn += Model.Validation.IsRequired(Nazwa, NazwaPropertyName);
                    break;

                default: toReturn = null;
                    break;
            }
            return toReturn;
        }
    }
}
