/*
 * Backs the form for adding or editing a hotel guest, and the variant that creates a guest and
 * hands it back to a choice window. The constructor fixes the mode and the entity: in edit mode it
 * loads the existing guest through the shared context `db`, otherwise it starts from a blank one.
 * Every bound property reads and writes that entity directly, so the form edits `item` in place
 * until a save is called. `save` persists the guest, notifies the guest list and closes the
 * window. `sendData` stores a new guest and returns its key and display name through
 * `ChoiceStorage`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Entities;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Threading;
using ZarzadzanieHotelem.Model.EntitiesForView;
using ZarzadzanieHotelem.Model.TypesForView;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.GoscHotelowy
{
    public class NowyGoscHotelowyViewModel : WindowToChangeDataViewModel<Model.Entities.GoscHotelowy>
    {
        #region KonstruktorKlasy
        /// <summary>
        /// The mode flag must be stored before `item` is chosen, because `save` later reads
        /// `isModifityVersion` to decide between an update and an insert of that same object.
        /// </summary>
        public NowyGoscHotelowyViewModel(
            bool isModifityVersion,
            int idMofyditiedObject,
            string title)
        {
            this.Title = title;
            this.isModifityVersion = isModifityVersion;
            if (isModifityVersion)
                item = db.GoscieHotelowi.Find(idMofyditiedObject);
            else
                item = new Model.Entities.GoscHotelowy();
        }
        #endregion KonstruktorKlasy

        #region WlasciwosciKlasy

        #region Imie
        public const string ImiePropertyName = "Imie";

        public string Imie
        {
            get
            {
                return item.Imie;
            }

            // The equality check stops the setter before any notification when the bound value has
            // not changed. Changing is raised before the entity field is written and Changed after
            // it, so listeners see the old value and then the new one.
            set
            {
                if (item.Imie == value)
                {
                    return;
                }

                RaisePropertyChanging(ImiePropertyName);
                item.Imie = value;
                RaisePropertyChanged(ImiePropertyName);
            }
        }
        #endregion Imie

        #region Nazwisko
        public const string NazwiskoPropertyName = "Nazwisko";

        public string Nazwisko
        {
            get
            {
                return item.Nazwisko;
            }

            set
            {
                if (item.Nazwisko == value)
                {
                    return;
                }

                RaisePropertyChanging(NazwiskoPropertyName);
                item.Nazwisko = value;
                RaisePropertyChanged(NazwiskoPropertyName);
            }
        }
        #endregion Nazwisko

        #region NumerDokumentu
        public const string NumerDokumentuPropertyName = "NumerDokumentu";

        public string NumerDokumentu
        {
            get
            {
                return item.NumerDokumentu;
            }

            set
            {
                if (item.NumerDokumentu == value)
                {
                    return;
                }

                RaisePropertyChanging(NumerDokumentuPropertyName);
                item.NumerDokumentu = value;
                RaisePropertyChanged(NumerDokumentuPropertyName);
            }
        }
        #endregion NumerDokumentu

        #region Email
        public const string EmailPropertyName = "Email";

        public string Email
        {
            get
            {
                return item.Email;
            }

            set
            {
                if (item.Email == value)
                {
                    return;
                }

                RaisePropertyChanging(EmailPropertyName);
                item.Email = value;
                RaisePropertyChanged(EmailPropertyName);
            }
        }
        #endregion Email

        #region Telefon
        public const string TelefonPropertyName = "Telefon";

        public string Telefon
        {
            get
            {
                return item.Telefon;
            }

            set
            {
                if (item.Telefon == value)
                {
                    return;
                }

                RaisePropertyChanging(TelefonPropertyName);
                item.Telefon = value;
                RaisePropertyChanged(TelefonPropertyName);
            }
        }
        #endregion Telefon

        #region Dokument Tożsamosci
        public const string IdDokumentTozsamosciPropertyName = "IdDokumentTozsamosci";

        /// <summary>
        /// Holds the key of the chosen identity document type. It is the value bound to the list in
        /// `DokumentyTozsamosci`.
        /// </summary>
        public int IdDokumentTozsamosci
        {
            get
            {
                return item.IdDokumentTozsamosci;
            }

            set
            {
                if (item.IdDokumentTozsamosci == value)
                {
                    return;
                }

                RaisePropertyChanging(IdDokumentTozsamosciPropertyName);
                item.IdDokumentTozsamosci = value;
                RaisePropertyChanged(IdDokumentTozsamosciPropertyName);
            }
        }

        /// <summary>
        /// Runs a new query on each read and does not cache the result. It lists only document
        /// types whose `Dostepnosc` is true, as key/name pairs. `AsNoTracking` keeps these rows out
        /// of the context that later saves `item`.
        /// </summary>
        public List<KeyAndValue> DokumentyTozsamosci
        {
            get 
            {
                return db.DokumentyTozsamosci.AsNoTracking().Where(dokTozsamosci => dokTozsamosci.Dostepnosc)
                       .Select(dokTozsamosci => new KeyAndValue() 
                       { 
                            Key = dokTozsamosci.IdDokumentTozsamosci, 
                            Value = dokTozsamosci.Nazwa 
                       }).ToList();
            }
        }
        #endregion Dokument Tożsamosci

        #endregion WlasciwosciKlasy

        #region MetodyKlasy

        /// <summary>
        /// Edit mode marks the loaded guest as Modified. New mode sets `Dostepnosc` to true before
        /// marking it Added, so the guest passes the availability filter of the guest list.
        /// </summary>
        protected override void save()
        {
            try
            {
                if (isModifityVersion)
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                else
                {
                    item.Dostepnosc = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Added;
                }
                db.SaveChanges();
                // A null message under the list view model's class name reaches every recipient
                // registered with that token, so they can reload after the change.
                Messenger.Default.Send<object>(null, typeof(WszyscyGoscieHotelowiViewModel).Name);

                if(isModifityVersion)
                    MessageBoxZH.ShowMessageBox(
                        "Zmodyfikowano pomyślnie",
                        TypeOfMessage.Information);
                else
                    MessageBoxZH.ShowMessageBox(
                        "Zapisano pomyślnie",
                        TypeOfMessage.Information);
                // The window closes only if the save and the notification both succeed. On any
                // exception the catch shows a generic error and the form stays open with its
                // edits.
                close();
            }
            catch(Exception)
            {
                MessageBoxZH.ShowMessageBox(
                    "Nie zapisano elementu z powodu nieokreslonych błędów",
                    TypeOfMessage.Error);
            }
        }

        /// <summary>
        /// Validation messages for one property are joined into a single string, so a first name
        /// can report a required error and a format error together. A property with no case returns
        /// null instead of an empty string.
        /// </summary>
        protected override string getError(string propertyName)
        {
            string error = "";
            switch (propertyName)
            {
                case ImiePropertyName:
                    error += Validation.IsRequired(Imie, "Imię");
                    error += Validation.IfNameOrSurname(Imie, true);
                    break;
                case NazwiskoPropertyName:
                    error += Validation.IsRequired(Nazwisko, NazwiskoPropertyName);
                    error += Validation.IfNameOrSurname(Nazwisko, false);
                    break;
                case TelefonPropertyName:
                    error += Validation.IsTelephoneNumber(Telefon);
                    break;
                case EmailPropertyName:
                    error += Validation.IsMail(Email);
                    break;
                case NumerDokumentuPropertyName:
                    error += Validation.IsRequired(NumerDokumentu, "Numer dokumentu tożsamości");
                    break;
                case IdDokumentTozsamosciPropertyName:
                    error += Validation.IsRequired(IdDokumentTozsamosci, "Dokument tożsamości");
                    break;
                default:
                    error = null;
                    break;

            }
            return error;
        }

        /// <summary>
        /// Always inserts `item` as a new, available guest, whatever mode the constructor was
        /// given. After the save the database key is set, and it is paired with "Imie Nazwisko"
        /// (first name, a space, last name) for the caller that opened the choice layer.
        /// </summary>
        protected override void sendData() 
        {
            try
            {
                item.Dostepnosc = true;
                db.Entry(item).State = System.Data.Entity.EntityState.Added;
                db.SaveChanges();
                KeyAndValue zwrocony = new KeyAndValue()
                {
                    Key = item.IdGoscHotelowy,
                    Value = item.Imie + " " + item.Nazwisko
                };
                ChoiceStorage.ObjectFromChoice = zwrocony;
                // The result is stored in `ChoiceStorage` before the close message is sent, so
                // whoever handles "ChoiceLayerMSGClose" can read it. This method does not close
                // the window itself.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<int>(1, "ChoiceLayerMSGClose");
            }
            catch(Exception)
            {
                MessageBoxZH.ShowMessageBox(
                    "Nie zapisano elementu z powodu nieokreslonych błędów",
                    TypeOfMessage.Error);
            }
        }

        #endregion MetodyKlasy
    }
}
