/*
 * Backs a form that creates or edits one contractor (Kontrahent) together with its address
 * (Adres). The constructor either loads an existing contractor and its address from the inherited
 * db context or builds two new entities. Each form property reads and writes straight through to
 * `item` or `adres` and raises change notifications around the write. getError supplies per-field
 * validation text for the bindings. save inserts or updates depending on `isModifityVersion`, then
 * broadcasts a refresh and closes; sendData always inserts and returns the new contractor as a
 * key/value choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model;
using GalaSoft.MvvmLight.Command;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model.TypesForView;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Kontrahent
{
    public class NowyKontrahentViewModel : WindowToChangeDataViewModel<Model.Entities.Kontrahent>
    {
        #region Propositoes
        /// <summary>
        /// These strings are passed to RaisePropertyChanging/RaisePropertyChanged and also serve as
        /// the case labels in getError, so each must equal its property's name exactly or bindings
        /// and validation stop matching.
        /// </summary>
        public const string ImiePropertyName = "Imie";
        public const string NazwiskoPropertyName = "Nazwisko";
        public const string NIPPropertyName = "NIP";
        public const string PESELPropertyName = "PESEL";
        public const string TelefonPropertyName = "Telefon";
        public const string EmailPropertyName = "Email";
        public const string CzyFizycznaPropertyName = "CzyFizyczna";
        /// <summary>
        /// CzyPrawna has no setter; this name is only raised from the CzyFizyczna setter, because
        /// CzyPrawna is derived from it.
        /// </summary>
        public const string CzyPrawnaPropertyName = "CzyPrawna";
        public const string DataUrodzeniaPropertyName = "DataUrodzenia";
        public const string REGONPropertyName = "REGON";
        public const string NazwaPropertyName = "Nazwa";
        public const string NumerKontaPropertyName = "NumerKonta";
        public const string IdDokumentTozsamosciPropertyName = "IdDokumentTozsamosci";
        public const string MiejscowoscPropertyName = "Miejscowosc";
        public const string NumerDomuPropertyName = "NumerDomu";
        public const string NumerLokaluPropertyName = "NumerLokalu";
        public const string UlicaPropertyName = "Ulica";
        public const string GminaPropertyName = "Gmina";
        public const string KodPocztowyPropertyName = "KodPocztowy";
        public const string KrajPropertyName = "Kraj";
        public const string DodatkowePropertyName = "Dodatkowe";
        public const string IdWojewodztwoPropertyName = "IdWojewodztwo";

        #endregion

        #region Vars
        /// <summary>
        /// The address entity edited by the address properties; it is kept apart from `item`
        /// because in add mode it is attached to the contractor only in save or sendData.
        /// </summary>
        private Adres adres;
        #endregion
        /// <summary>
        /// Konstruktor tworzenia nowego kontrahenta
        /// </summary>
        /// <param name="isModifityVersion">Czy jest to wersja modyfikacji</param>
        /// <param name="idMofyditiedObject">id obiektu do modyfikacji</param>
        /// <param name="title">Tytuł okna</param>
        public NowyKontrahentViewModel(bool isModifityVersion, int idMofyditiedObject, string title)
        {
            // `isModifityVersion` is stored because save chooses between update and insert with it
            // later.
            Title = title;
            this.isModifityVersion = isModifityVersion;
            if (isModifityVersion)
            {
                // lookup na obiekcie do modyfikacji
                item = db.Kontrahenci.Find(idMofyditiedObject);
                // The address properties then edit this same entity that the contractor points to,
                // so save can mark both as modified.
                adres = item.Adres;
            }
            else
            {
                item = new Model.Entities.Kontrahent();
                adres = new Adres();
                // Set through the property rather than the field, so notifications for both
                // CzyFizyczna and CzyPrawna are raised; a new contractor starts as a natural
                // person.
                CzyFizyczna = true;
                // DateTime.Now includes the time of day, not just the date.
                DataUrodzenia = DateTime.Now;
            }
           

        }

        #region PropertiesForForm

        public String Imie
        {
            get { return item.Imie; }
            set
            {
                // Returning early on an equal value means re-assigning the same value raises no
                // notification; every setter below follows this pattern.
                if (item.Imie == value)
                    return;

                RaisePropertyChanging(ImiePropertyName);
                item.Imie = value;
                RaisePropertyChanged(ImiePropertyName);
            }
        }

        public String Nazwisko
        {
            get { return item.Nazwisko; }
            set
            {
                if (item.Nazwisko == value)
                    return;

                RaisePropertyChanging(NazwiskoPropertyName);
                item.Nazwisko = value;
                RaisePropertyChanged(NazwiskoPropertyName);
            }
        }

        public String NIP
        {
            get { return item.NIP; }
            set
            {
                if (item.NIP == value)
                    return;

                RaisePropertyChanging(NIPPropertyName);
                item.NIP = value;
                RaisePropertyChanged(NIPPropertyName);
            }
        }

        public String PESEL
        {
            get { return item.PESEL; }
            set
            {
                if (item.PESEL == value)
                    return;

                RaisePropertyChanging(PESELPropertyName);
                item.PESEL = value;
                RaisePropertyChanged(PESELPropertyName);
            }
        }

        public String Telefon
        {
            get { return item.Telefon; }
            set
            {
                if (item.Telefon == value)
                    return;

                RaisePropertyChanging(TelefonPropertyName);
                item.Telefon = value;
                RaisePropertyChanged(TelefonPropertyName);
            }
        }

        public String Email
        {
            get { return item.Email; }
            set
            {
                if (item.Email == value)
                    return;

                RaisePropertyChanging(EmailPropertyName);
                item.Email = value;
                RaisePropertyChanged(EmailPropertyName);
            }
        }

        public Boolean CzyFizyczna
        {
            get { return item.CzyFizyczna; }
            set
            {
                if (item.CzyFizyczna == value)
                    return;

                // Both Changing events fire before the write and both Changed events after it,
                // because CzyPrawna's value flips whenever CzyFizyczna does.
                RaisePropertyChanging(CzyFizycznaPropertyName);
                RaisePropertyChanging(CzyPrawnaPropertyName);
                item.CzyFizyczna = value;
                RaisePropertyChanged(CzyPrawnaPropertyName);
                RaisePropertyChanged(CzyFizycznaPropertyName);
            }
        }

        public Boolean CzyPrawna
        {
            // Not stored anywhere; for example, with CzyFizyczna false this returns true, so a
            // view can show the company fields.
            get { return !CzyFizyczna; }
        }

        public DateTime? DataUrodzenia
        {
            get { return item.DataUrodzenia; }
            set
            {
                // Nullable comparison: two nulls count as equal, so clearing an already empty date
                // raises nothing.
                if (item.DataUrodzenia == value)
                    return;

                RaisePropertyChanging(DataUrodzeniaPropertyName);
                item.DataUrodzenia = value;
                RaisePropertyChanged(DataUrodzeniaPropertyName);
            }
        }

        public String REGON
        {
            get { return item.REGON; }
            set
            {
                if (item.REGON == value)
                    return;

                RaisePropertyChanging(REGONPropertyName);
                item.REGON = value;
                RaisePropertyChanged(REGONPropertyName);
            }
        }

        public String Nazwa
        {
            get { return item.Nazwa; }
            set
            {
                if (item.Nazwa == value)
                    return;

                RaisePropertyChanging(NazwaPropertyName);
                item.Nazwa = value;
                RaisePropertyChanged(NazwaPropertyName);
            }
        }

        public String NumerKonta
        {
            get { return item.NumerKonta; }
            set
            {
                if (item.NumerKonta == value)
                    return;

                RaisePropertyChanging(NumerKontaPropertyName);
                item.NumerKonta = value;
                RaisePropertyChanged(NumerKontaPropertyName);
            }
        }

        public int? IdDokumentTozsamosci
        {
            get { return item.IdDokumentTozsamosci; }
            set
            {
                if (item.IdDokumentTozsamosci == value)
                    return;

                RaisePropertyChanging(IdDokumentTozsamosciPropertyName);
                item.IdDokumentTozsamosci = value;
                RaisePropertyChanged(IdDokumentTozsamosciPropertyName);
            }
        }

        /// <summary>
        /// Runs a new query on every read and returns a new list; AsNoTracking keeps the loaded
        /// rows out of the context that save later commits. Only rows with Dostepnosc set to true
        /// are listed, each as id (Key) and name (Value).
        /// </summary>
        public List<KeyAndValue> DokumentyTozsamosci
        {
            get
            {
                return db.DokumentyTozsamosci.AsNoTracking().Where(dokTozsamosci => dokTozsamosci.Dostepnosc == true).Select(dokTozsamosci => new KeyAndValue
                {
                    Key = dokTozsamosci.IdDokumentTozsamosci,
                    Value = dokTozsamosci.Nazwa
                }).ToList();
            }
        }

        /// <summary>
        /// From here on the properties write to `adres`, not to `item`.
        /// </summary>
        public String Miejscowosc
        {
            get { return adres.Miejscowosc; }
            set
            {
                if (adres.Miejscowosc == value)
                    return;

                RaisePropertyChanging(MiejscowoscPropertyName);
                adres.Miejscowosc = value;
                RaisePropertyChanged(MiejscowoscPropertyName);
            }
        }

        public String NumerDomu
        {
            get { return adres.NumerDomu; }
            set
            {
                if (adres.NumerDomu == value)
                    return;

                RaisePropertyChanging(NumerDomuPropertyName);
                adres.NumerDomu = value;
                RaisePropertyChanged(NumerDomuPropertyName);
            }
        }

        public String NumerLokalu
        {
            get { return adres.NumerLokalu; }
            set
            {
                if (adres.NumerLokalu == value)
                    return;

                RaisePropertyChanging(NumerLokaluPropertyName);
                adres.NumerLokalu = value;
                RaisePropertyChanged(NumerLokaluPropertyName);
            }
        }

        public String Ulica
        {
            get { return adres.Ulica; }
            set
            {
                if (adres.Ulica == value)
                    return;

                RaisePropertyChanging(UlicaPropertyName);
                adres.Ulica = value;
                RaisePropertyChanged(UlicaPropertyName);
            }
        }

        public String Gmina
        {
            get { return adres.Gmina; }
            set
            {
                if (adres.Gmina == value)
                    return;

                RaisePropertyChanging(GminaPropertyName);
                adres.Gmina = value;
                RaisePropertyChanged(GminaPropertyName);
            }
        }

        public String KodPocztowy
        {
            get { return adres.KodPocztowy; }
            set
            {
                if (adres.KodPocztowy == value)
                    return;

                RaisePropertyChanging(KodPocztowyPropertyName);
                adres.KodPocztowy = value;
                RaisePropertyChanged(KodPocztowyPropertyName);
            }
        }

        public String Kraj
        {
            get { return adres.Kraj; }
            set
            {
                if (adres.Kraj == value)
                    return;

                RaisePropertyChanging(KrajPropertyName);
                adres.Kraj = value;
                RaisePropertyChanged(KrajPropertyName);
            }
        }

        public String Dodatkowe
        {
            get { return adres.Dodatkowe; }
            set
            {
                if (adres.Dodatkowe == value)
                    return;

                RaisePropertyChanging(DodatkowePropertyName);
                adres.Dodatkowe = value;
                RaisePropertyChanged(DodatkowePropertyName);
            }
        }

        public int? IdWojewodztwo
        {
            get { return adres.IdWojewodztwo; }
            set
            {
                if (adres.IdWojewodztwo == value)
                    return;

                RaisePropertyChanging(IdWojewodztwoPropertyName);
                adres.IdWojewodztwo = value;
                RaisePropertyChanged(IdWojewodztwoPropertyName);
            }
        }

        /// <summary>
        /// Built the same way as DokumentyTozsamosci: queried on each read, untracked, limited to
        /// available rows, with id as Key and name as Value.
        /// </summary>
        public List<KeyAndValue> Wojewodztwa
        {
            get 
            {
                return db.Wojewodztwa.AsNoTracking().Where(wojewodztwo => wojewodztwo.Dostepnosc == true).Select(wojewodztwo => new KeyAndValue
                {
                    Key = wojewodztwo.IdWojewodztwo,
                    Value = wojewodztwo.Nazwa
                }).ToList();
            }
        }
        #endregion

        /// <summary>
        /// Persists the form, shows a confirmation and closes the window; it does nothing with the
        /// results of getError.
        /// </summary>
        protected override void save()
        {
            try
            {
                if (isModifityVersion)
                {
                    // Marking both entities Modified makes SaveChanges issue updates for them
                    // whether or not any field actually changed.
                    db.Entry(adres).State = System.Data.Entity.EntityState.Modified;
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                }
                else
                {
                    // New contractors are flagged available, matching the Dostepnosc filter the
                    // lookup lists use.
                    item.Dostepnosc = true;
                    // The address is added and then linked through `item.Adres` before the
                    // contractor itself is added, so one SaveChanges inserts both.
                    db.Entry(adres).State = System.Data.Entity.EntityState.Added;
                    item.Adres = adres;
                    db.Entry(item).State = System.Data.Entity.EntityState.Added;
                }
                
                db.SaveChanges();
                // Sent only after SaveChanges succeeds; receivers registered under the
                // WszyscyKontrahenciViewModel class name as the token get a null payload and
                // refresh their lists.
                Messenger.Default.Send<object>(null, typeof(WszyscyKontrahenciViewModel).Name); // odswierzanie w dzialajacych oknach                    
                if (isModifityVersion)
                    MessageBoxZH.ShowMessageBox("Zmodyfikowano pomyślnie", TypeOfMessage.Information);
                else
                    MessageBoxZH.ShowMessageBox("Zapisano pomyślnie", TypeOfMessage.Information);
                // Reached only on success; if SaveChanges throws, the window stays open and the
                // error box below is shown instead.
                close();
            }
            catch (Exception)
            { MessageBoxZH.ShowMessageBox("Nie zapisano elementu z powodu nieokreslonych błędów", TypeOfMessage.Error); }
        }

        /// <summary>
        /// Returns validation text for one bound property name; properties with no rule get null.
        /// </summary>
        protected override string getError(string propertyName)
        {
            // Starting from "" means a validator that returns null still yields "" here rather
            // than null.
            string result = "";

            switch (propertyName)
            {
                // For example, "Telefon" returns whatever IsTelephoneNumber reports for the
                // current phone value, while "Imie" falls through to default and returns null.
                case TelefonPropertyName:
                    result += Validation.IsTelephoneNumber(Telefon);
                    break;
                case EmailPropertyName:
                    result += Validation.IsMail(Email);
                    break;
                case NumerKontaPropertyName:
                    result += Validation.IsBankAccountNumber(NumerKonta);
                    break;
                case PESELPropertyName:
                    // The PESEL is checked against the birth date; an empty date is passed as
                    // DateTime.MinValue by GetValueOrDefault.
                    result += Validation.IsPESEL(PESEL, DataUrodzenia.GetValueOrDefault());
                    break;
                case NIPPropertyName:
                    result += Validation.IsNIP(NIP);
                    break;
                case REGONPropertyName:
                    result += Validation.IsREGON(REGON);
                    break;
                case MiejscowoscPropertyName:
                    // Miejscowosc, Ulica, Gmina and Kraj share the same first-letter-uppercase
                    // rule.
                    result += Validation.IsFirstLetterUpper(Miejscowosc);
                    break;
                case UlicaPropertyName:
                    result += Validation.IsFirstLetterUpper(Ulica);
                    break;
                case GminaPropertyName:
                    result += Validation.IsFirstLetterUpper(Gmina);
                    break;
                case KrajPropertyName:
                    result += Validation.IsFirstLetterUpper(Kraj);
                    break;
                case KodPocztowyPropertyName:
                    result += Validation.IsZipCode(KodPocztowy);
                    break;
                default:
                    // Assigning null rather than keeping "" separates properties that have no rule
                    // from properties that passed their check.
                    result = null;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Always inserts a new contractor, regardless of `isModifityVersion`, and hands it back to
        /// a choice layer instead of closing the window itself.
        /// </summary>
        protected override void sendData()
        {
            
            try
            {
                // Same insert sequence as the add branch of save: flag the contractor available,
                // add the address, link it, then add the contractor.
                item.Dostepnosc = true;
                db.Entry(adres).State = System.Data.Entity.EntityState.Added;
                item.Adres = adres;
                db.Entry(item).State = System.Data.Entity.EntityState.Added;
                db.SaveChanges();
                KeyAndValue keyAndValue = new KeyAndValue();
                // Read only after SaveChanges, by which point EF has written any store-generated
                // key back to the entity.
                keyAndValue.Key = item.IdKontrahent;
                // A natural person is shown as first and last name joined by a space (Imie "A",
                // Nazwisko "B" gives "A B"); otherwise the company name Nazwa is used.
                keyAndValue.Value = item.CzyFizyczna ? item.Imie + " " + item.Nazwisko : item.Nazwa;
                // The choice is stored before the message is sent, so whatever handles
                // "ChoiceLayerMSGClose" can read it.
                ChoiceStorage.ObjectFromChoice = keyAndValue;
                // Unlike save, this shows no success message and sends no refresh to
                // WszyscyKontrahenciViewModel.
                Messenger.Default.Send<int>(1, "ChoiceLayerMSGClose");
            }
            catch (Exception)
            { MessageBoxZH.ShowMessageBox("Nie zapisano elementu z powodu nieokreslonych błędów", TypeOfMessage.Error); }
        }
    }
}
