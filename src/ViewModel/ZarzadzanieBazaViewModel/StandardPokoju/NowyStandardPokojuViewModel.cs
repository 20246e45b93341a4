/*
 * Backs the window that creates or edits one room standard. The constructor either loads an
 * existing row by id through the inherited context or starts a blank entity. The properties
 * forward each field straight to that entity, so edits stay in memory until save runs. save marks
 * the entity Added or Modified, commits, notifies the list view model through its type-name token
 * and closes the window. getError supplies per-property validation messages, and only Nazwa has
 * checks.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.ViewModel.Locators;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.StandardPokoju;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.StandardPokoju
{
    /// <summary>
    /// Tworzy nowy obiekt klasy StandardPokoju i zapewnia dostęp do wlasciwosci tego obiektu
    /// </summary>
    public class NowyStandardPokojuViewModel : WindowToChangeDataViewModel<Model.Entities.StandardPokoju>
    {
        /// <summary>
        /// These constants serve both as change-notification names and as the switch labels in
        /// getError, so renaming a property means updating its constant to keep binding updates and
        /// validation matched.
        /// </summary>
        public const string NazwaPropertyName = "Nazwa";
        public const string OpisPropertyName = "Opis";
        public const string IloscDostawekPropertyName = "IloscDostawek";
        public const string IloscLuzek1PropertyName = "IloscLuzek1";
        public const string IloscLuzek2PropertyName = "IloscLuzek2";

        /// <summary>
        /// Inicjalizuje klase
        /// </summary>
        /// <param name="isModifityVersion">Określa czy jest to wersja do edycji</param>
        /// <param name="idMofyditiedObject">Id obiektu do ewentualnej edycji</param>
        /// <param name="title">Tytuł okna</param>
        public NowyStandardPokojuViewModel(bool isModifityVersion, int idMofyditiedObject, string title)
        {
            Title = title;
            this.isModifityVersion = isModifityVersion;

            // In edit mode Find returns the entity this context already tracks or queries it by
            // primary key, so the setters below change a tracked instance; in create mode the new
            // entity is not attached until save.
            if (isModifityVersion)//Jesli wersja moze zmodyfikowac
            {

                item = db.StandardyPokoi.Find(idMofyditiedObject);
            }//Koniec jesli wersja do edycji
            else
            {
                item = new Model.Entities.StandardPokoju();
            }//Koniec nowy item
        }

        #region Wlasciwości

        public String Nazwa
        {
            get { return item.Nazwa; }
            set
            {
                // Returning early on an equal value stops change events when nothing changed;
                // Changing is raised before the write and Changed after it, so a Changing listener
                // can still read the old value.
                if (item.Nazwa == value) return;
                RaisePropertyChanging(NazwaPropertyName);
                item.Nazwa = value;
                RaisePropertyChanged(NazwaPropertyName);
            }
        }

        public String Opis
        {
            get { return item.Opis; }
            set
            {
                if (item.Opis == value) return;
                RaisePropertyChanging(OpisPropertyName);
                item.Opis = value;
                RaisePropertyChanged(OpisPropertyName);
            }
        }

        public int IloscDostawek
        {
            get { return item.IloscDostawek; }
            set
            {
                if (item.IloscDostawek == value) return;
                RaisePropertyChanging(IloscDostawekPropertyName);
                item.IloscDostawek = value;
                RaisePropertyChanged(IloscDostawekPropertyName);
            }
        }

        public int IloscLuzek1
        {
            get { return item.IloscLuzek1; }
            set
            {
                if (item.IloscLuzek1 == value) return;
                RaisePropertyChanging(IloscLuzek1PropertyName);
                item.IloscLuzek1 = value;
                RaisePropertyChanged(IloscLuzek1PropertyName);
            }
        }

        public int IloscLuzek2
        {
            get { return item.IloscLuzek2; }
            set
            {
                if (item.IloscLuzek2 == value) return;
                RaisePropertyChanging(IloscLuzek2PropertyName);
                item.IloscLuzek2 = value;
                RaisePropertyChanged(IloscLuzek2PropertyName);
            }
        }

        #endregion Wlasciwości

        #region Metody

        /// <summary>
        /// Zapisuje nowy obiekt do bazy danych i zamyka okno
        /// </summary>
        protected override void save()
        {
            try
            {
                // Modified marks every column for update, so an edit writes the whole row; a new
                // record is inserted with Dostepnosc set to true, the flag the list view filters
                // on and removal clears.
                if (isModifityVersion)
                {
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                }
                else
                {
                    item.Dostepnosc = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Added;
                }
                db.SaveChanges();
                // The notification, the success message and close run only after SaveChanges
                // succeeds; any exception skips them and leaves the window open with an error
                // message.
                Messenger.Default.Send<object>(null, typeof(WszystkieStandardyPokojuViewModel).Name);
                if (isModifityVersion) MessageBoxZH.ShowMessageBox("Zmodyfikowano pomyślnie", TypeOfMessage.Information);
                else MessageBoxZH.ShowMessageBox("Zapisano pomyślnie", TypeOfMessage.Information);
                close();
            }
            catch (Exception)
            {
                MessageBoxZH.ShowMessageBox("Nie zapisano elementu z powodu nieokreslonych błędów", TypeOfMessage.Error);
            }
        }

        protected override string getError(string propertyName)
        {
            string error = "";

            // Only Nazwa is validated: both checks run and their messages are appended, e.g. an
            // empty name yields the required-field message followed by whatever the first-letter
            // check returns; every other property returns null.
            switch (propertyName)
            {
                case NazwaPropertyName: error += Validation.IsRequired(Nazwa, NazwaPropertyName);
                    error += Validation.IsFirstLetterUpper(Nazwa);
                    break;
                default: return null;
            }

            return error;
        }

        #endregion Metody
    }//koniec klasy
}
