/*
 * Backs the window that creates a new identity document or edits an existing one, depending on the
 * constructor flag. The window edits a single entity, item, and the Nazwa property writes straight
 * into it. save either attaches it as new or marks it modified, commits through db, signals the
 * list under a token equal to the list view model's class name, and closes the window. getError
 * validates only Nazwa.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Entities;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.DokumentTozsamosci
{
    /// <summary>
    /// Nowy dokument tożsamości ViewModel
    /// </summary>
    public class NowyDokumentTozsamosciViewModel : WindowToChangeDataViewModel<Model.Entities.DokumentTozsamosci>
    {
        /// <summary>
        /// Konstruktor klasy 
        /// </summary>
        public NowyDokumentTozsamosciViewModel(bool isModifityVersion, int idMofyditiedObject, string title)
        {
            Title = title;
            this.isModifityVersion = isModifityVersion;
            // In edit mode the entity is loaded by primary key. Otherwise a fresh, unattached
            // entity is created, and it is attached only in save.
            if (isModifityVersion)
            {
                item = db.DokumentyTozsamosci.Find(idMofyditiedObject);
            }
            else
            {
                item = new Model.Entities.DokumentTozsamosci();
            }
        }

        /// <summary>
        /// Stała nazwa
        /// </summary>
        public const string NazwaPropertyName = "Nazwa";

        /// <summary>
        /// Własciwosc nazwa
        /// </summary>
        public string Nazwa
        {
            get { return item.Nazwa; }
            set
            {
                // Assigning an unchanged value returns early, so no change notifications are
                // raised.
                if (item.Nazwa == value)
                {
                    return;
                }

                // Changing is raised before the assignment and changed after it, so listeners see
                // the old value and then the new one.
                RaisePropertyChanging(NazwaPropertyName);
                item.Nazwa = value;
                RaisePropertyChanged(NazwaPropertyName);
            }
        }

        /// <summary>
        /// zapisanie elementu
        /// </summary>
        protected override void save()
        {
            try
            {
                // Edit mode marks the whole entity as modified, so every column is written back,
                // not only Nazwa.
                if (isModifityVersion)
                {
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                }
                else
                {
                    // New documents start as available, which the list's Dostepnosc filter
                    // requires before they appear.
                    item.Dostepnosc = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Added;
                }
                // If saving throws, control jumps to the catch block before the notification and
                // close, so the window stays open with its entered data.
                db.SaveChanges();
                // A null payload under the token "WszystkieDokumentyTozsamosciViewModel" notifies
                // recipients registered for that token.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send((object)null,
                                                                    typeof(WszystkieDokumentyTozsamosciViewModel).Name);
                if (isModifityVersion)
                    MessageBoxZH.ShowMessageBox("Zmodyfikowano pomyślnie", TypeOfMessage.Information);
                else
                    MessageBoxZH.ShowMessageBox("Zapisano pomyślnie", TypeOfMessage.Information);
                // The window closes only after a successful save and its confirmation message.
                close();
            }
            catch (Exception)
            {
                // Every exception gets the same generic message, and its details are discarded.
                MessageBoxZH.ShowMessageBox("Nie zapisano elementu z powodu nieokreslonych błędów",
                                            TypeOfMessage.Error);
            }
        }

        /// <summary>
        /// Walidacja danych
        /// </summary>
        /// <param name="propertyName">nazwa właściwości</param>
        /// <returns>zwraca ilość błędów</returns>
        protected override string getError(string propertyName)
        {
            // For "Nazwa" the result is whatever Validation.IsRequired returns for the current
            // value. Any other property name yields null, so it reports no error.
            var error = "";
            switch (propertyName)
            {
                case NazwaPropertyName:
                    error += Validation.IsRequired(Nazwa, NazwaPropertyName);
                    break;
                default:
                    error = null;
                    break;
            }
            return error;
        }
    }
}
