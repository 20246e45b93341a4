/*
 * Backs a form that either creates a new employee record or edits an existing one. Each employee
 * field and each address field is a bindable property that reads and writes straight through to an
 * entity object and its address object. The constructor chooses the mode: in edit mode it loads
 * the employee and its address from the context, and otherwise it builds new objects. The save
 * override marks both objects as modified or added, commits them, notifies listeners through the
 * messenger, shows a result message and closes. getError produces per-property validation text by
 * calling the Validation helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZarzadzanieHotelem.Model.Entities;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.TypesForView;
using System.Data.Entity;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Pracownik
{
    /// <summary>
    /// The employee entity is held in the inherited item field, and the address is held in the
    /// local adres field. Every property below relays to one of these two objects rather than
    /// keeping its own copy.
    /// </summary>
    public class NowyPracownikViewModel : WindowToChangeDataViewModel<Model.Entities.Pracownik>
    {
        #region Własności
        public const string ImiePropertyName = "Imie";
        /// <summary>
        /// Every setter here uses the same pattern. An unchanged value returns early so no
        /// notifications fire. PropertyChanging is raised before the write and PropertyChanged
        /// after it, so listeners can observe the old value and then the new one.
        /// </summary>
        public string Imie
        {
            get
            {
                return item.Imie;
            }
            set
            {
                if (item.Imie == value)
                    return;

                RaisePropertyChanging(ImiePropertyName);
                item.Imie = value;
                RaisePropertyChanged(ImiePropertyName);
            }
        }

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
                    return;

                RaisePropertyChanging(NazwiskoPropertyName);
                item.Nazwisko = value;
                RaisePropertyChanged(NazwiskoPropertyName);
            }
        }

        public const string NIPPropertyName = "NIP";
        public string NIP
        {
            get
            {
                return item.NIP;
            }
            set
            {
                if (item.NIP == value)
                    return;

                RaisePropertyChanging(NIPPropertyName);
                item.NIP = value;
                RaisePropertyChanged(NIPPropertyName);
            }
        }

        public const string PESELPropertyName = "PESEL";
        public string PESEL
        {
            get
            {
                return item.PESEL;
            }
            set
            {
                if (item.PESEL == value)
                    return;

                RaisePropertyChanging(PESELPropertyName);
                item.PESEL = value;
                RaisePropertyChanged(PESELPropertyName);
            }
        }

        /// <summary>
        /// The constant's value is "DataUrodzenia", which matches the property name used in
        /// notifications even though the constant is spelled differently. getError has no case for
        /// it, so the birth date itself gets a null error.
        /// </summary>
        public const string DataUrodzeniaropertyName = "DataUrodzenia";
        public DateTime DataUrodzenia
        {
            get
            {
                return item.DataUrodzenia;
            }
            set
            {
                // This compares DateTime values, so the early return happens only when the date
                // and the time of day are both identical.
                if (item.DataUrodzenia == value)
                    return;

                RaisePropertyChanging(DataUrodzeniaropertyName);
                item.DataUrodzenia = value;
                RaisePropertyChanged(DataUrodzeniaropertyName);
            }
        }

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
                    return;

                RaisePropertyChanging(NumerDokumentuPropertyName);
                item.NumerDokumentu = value;
                RaisePropertyChanged(NumerDokumentuPropertyName);
            }
        }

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
                    return;

                RaisePropertyChanging(TelefonPropertyName);
                item.Telefon = value;
                RaisePropertyChanged(TelefonPropertyName);
            }
        }
        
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
                    return;

                RaisePropertyChanging(EmailPropertyName);
                item.Email = value;
                RaisePropertyChanged(EmailPropertyName);
            }
        }


        public const string IdUprawnieniePracownikaPropertyName = "IdUprawnieniePracownika";
        /// <summary>
        /// The value is a plain int, so it can never be null. The "required" check in getError
        /// receives whatever integer the selection left here.
        /// </summary>
        public int IdUprawnieniePracownika
        {
            get
            {
                return item.IdUprawnieniePracownika;
            }
            set
            {
                if (item.IdUprawnieniePracownika == value)
                    return;

                RaisePropertyChanging(IdUprawnieniePracownikaPropertyName);
                item.IdUprawnieniePracownika = value;
                RaisePropertyChanged(IdUprawnieniePracownikaPropertyName);
            }
        }

        public const string IdDokumentTozsamosciPropertyName = "IdDokumentTozsamosci";
        /// <summary>
        /// This holds the id of the chosen identity document type, and DokumentyTozsamosci supplies
        /// the options for it.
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
                    return;

                RaisePropertyChanging(IdDokumentTozsamosciPropertyName);
                item.IdDokumentTozsamosci = value;
                RaisePropertyChanged(IdDokumentTozsamosciPropertyName);
            }
        }

        /// <summary>
        /// Each read of this getter runs a new database query through ToList, and the result is not
        /// cached. Only rows whose Dostepnosc flag is true are included. Each row becomes a
        /// KeyAndValue, with the document id as Key and Nazwa as Value. AsNoTracking keeps these
        /// rows out of the context's change tracker, so they cannot be saved by accident with the
        /// employee.
        /// </summary>
        public List<KeyAndValue> DokumentyTozsamosci
        {
            get
            {
                return db.DokumentyTozsamosci.AsNoTracking()
             .Where(dokTozsamosci => dokTozsamosci.Dostepnosc)
             .Select(dokTozsamosci => new KeyAndValue()
             {
                 Key = dokTozsamosci.IdDokumentTozsamosci,
                 Value = dokTozsamosci.Nazwa
             }).ToList();
            }
        }

        /// <summary>
        /// This lookup works the same way as DokumentyTozsamosci: it queries available permission
        /// rows on every read and pairs each IdUprawnieniePracownika with its Nazwa.
        /// </summary>
        public List<KeyAndValue> UprawnieniaPracownika
        {
            get
            {
                return db.UprawnieniaPracownika.AsNoTracking()
             .Where(uprawnienie => uprawnienie.Dostepnosc)
             .Select(uprawnienie => new KeyAndValue()
             {
                 Key = uprawnienie.IdUprawnieniePracownika,
                 Value = uprawnienie.Nazwa
             }).ToList();
            }
        }

        public const string MiejscowoscPropertyName = "Miejscowosc";
        /// <summary>
        /// From here on, the properties write to adres rather than item. In create mode this
        /// address is not attached to the employee until save runs.
        /// </summary>
        public string Miejscowosc
        {
            get
            {
                return adres.Miejscowosc;
            }
            set
            {
                if (adres.Miejscowosc == value)
                    return;

                RaisePropertyChanging(MiejscowoscPropertyName);
                adres.Miejscowosc = value;
                RaisePropertyChanged(MiejscowoscPropertyName);
            }
        }

        public const string NumerDomuPropertyName = "NumerDomu";
        public string NumerDomu
        {
            get
            {
                return adres.NumerDomu;
            }
            set
            {
                if (adres.NumerDomu == value)
                    return;

                RaisePropertyChanging(NumerDomuPropertyName);
                adres.NumerDomu = value;
                RaisePropertyChanged(NumerDomuPropertyName);
            }
        }

        public const string NumerLokaluPropertyName = "NumerLokalu";
        public string NumerLokalu
        {
            get
            {
                return adres.NumerLokalu;
            }
            set
            {
                if (adres.NumerLokalu == value)
                    return;

                RaisePropertyChanging(NumerLokaluPropertyName);
                adres.NumerLokalu = value;
                RaisePropertyChanged(NumerLokaluPropertyName);
            }
        }

        public const string UlicaPropertyName = "Ulica";
        public string Ulica
        {
            get
            {
                return adres.Ulica;
            }
            set
            {
                if (adres.Ulica == value)
                    return;

                RaisePropertyChanging(UlicaPropertyName);
                adres.Ulica = value;
                RaisePropertyChanged(UlicaPropertyName);
            }
        }

        public const string GminaPropertyName = "Gmina";
        public string Gmina
        {
            get
            {
                return adres.Gmina;
            }
            set
            {
                if (adres.Gmina == value)
                    return;

                RaisePropertyChanging(GminaPropertyName);
                adres.Gmina = value;
                RaisePropertyChanged(GminaPropertyName);
            }
        }

        public const string KodPocztowyPropertyName = "KodPocztowy";
        public string KodPocztowy
        {
            get
            {
                return adres.KodPocztowy;
            }
            set
            {
                if (adres.KodPocztowy == value)
                    return;

                RaisePropertyChanging(KodPocztowyPropertyName);
                adres.KodPocztowy = value;
                RaisePropertyChanged(KodPocztowyPropertyName);
            }
        }

        public const string KrajPropertyName = "Kraj";
        public string Kraj
        {
            get
            {
                return adres.Kraj;
            }
            set
            {
                if (adres.Kraj == value)
                    return;

                RaisePropertyChanging(KrajPropertyName);
                adres.Kraj = value;
                RaisePropertyChanged(KrajPropertyName);
            }
        }

        public const string DodatkowePropertyName = "Dodatkowe";
        public string Dodatkowe
        {
            get
            {
                return adres.Dodatkowe;
            }
            set
            {
                if (adres.Dodatkowe == value)
                    return;

                RaisePropertyChanging(DodatkowePropertyName);
                adres.Dodatkowe = value;
                RaisePropertyChanged(DodatkowePropertyName);
            }
        }

        public const string IdWojewodztwoPropertyName = "IdWojewodztwo";
        /// <summary>
        /// This property is nullable, so null means no province is chosen. The equality check
        /// treats null == null as unchanged.
        /// </summary>
        public int? IdWojewodztwo
        {
            get
            {
                return adres.IdWojewodztwo;
            }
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
        /// This getter returns the available provinces as id/name pairs. It is queried fresh on
        /// every read, like the other lookups.
        /// </summary>
        public List<KeyAndValue> Wojewodztwa
        {
            get
            {
                return db.Wojewodztwa.AsNoTracking()
             .Where(wojewodztwo => wojewodztwo.Dostepnosc)
             .Select(wojewodztwo => new KeyAndValue()
             {
                 Key = wojewodztwo.IdWojewodztwo,
                 Value = wojewodztwo.Nazwa
             }).ToList();
            }
        }

        #endregion
        /// <summary>
        /// This is the address being edited. In edit mode it is the same object as item.Adres. In
        /// create mode it is a separate new Adres that is linked to the employee only inside save.
        /// </summary>
        Adres adres;
        /// <summary>
        /// The isModifityVersion flag picks the mode, and it is stored for save to use.
        /// idMofyditiedObject is read only in edit mode, where it is the primary key passed to
        /// Find.
        /// </summary>
        public NowyPracownikViewModel(bool isModifityVersion, int idMofyditiedObject, string title)
        {
            Title = title;
            this.isModifityVersion = isModifityVersion;

            if (isModifityVersion)
            {
                // Find returns an entity that the context tracks. Edits made through the
                // properties therefore change that tracked instance directly.
                item = db.Pracownicy.Find(idMofyditiedObject);
                adres = item.Adres;
            }
            else
            {
                // A new employee and a new address are created but not yet added to the context.
                // save does the adding later.
                item = new Model.Entities.Pracownik();
                adres = new Adres();
                // The birth date is assigned through the property, so change notifications fire.
                // It starts at the current moment, including the time of day.
                DataUrodzenia = DateTime.Now;
            }
        }

        /// <summary>
        /// save is called from the inherited base class. Both branches set the entity states first
        /// and then commit everything in a single SaveChanges call.
        /// </summary>
        protected override void save()
        {
            try
            {
                if (isModifityVersion)
                {
                    // Marking both objects as Modified makes SaveChanges issue an update for every
                    // column of each object, not only the columns that changed.
                    db.Entry(adres).State = EntityState.Modified;
                    db.Entry(item).State = EntityState.Modified;
                }
                else
                {
                    // A new employee is always stored with Dostepnosc set to true.
                    item.Dostepnosc = true;
                    // The address is added first and then linked through item.Adres before the
                    // employee is added. This way the one SaveChanges call inserts both rows and
                    // connects the employee to the new address.
                    db.Entry(adres).State = EntityState.Added;
                    item.Adres = adres;
                    db.Entry(item).State = EntityState.Added;

                }
                db.SaveChanges();
                // The notification is sent only after SaveChanges succeeds. Its payload is null,
                // and its token is the type name of WszyscyPracownicyViewModel, so only recipients
                // registered with that token receive it.
                Messenger.Default.Send<object>(null, typeof(WszyscyPracownicyViewModel).Name);
                // The success message text depends on the mode: modified for edit, saved for
                // create.
                if (isModifityVersion)
                    MessageBoxZH.ShowMessageBox("Zmodyfikowano pomyślnie", TypeOfMessage.Information);
                else
                    MessageBoxZH.ShowMessageBox("Zapisano pomyślnie", TypeOfMessage.Information);
                // The window closes only on the success path. If an exception occurs, the form
                // stays open with the values the user entered.
                close();
            }
            catch (Exception)
            {
                // Any exception in the try block, including one from SaveChanges, ends up here and
                // shows a single generic error. The entity states set above remain on the context.
                MessageBoxZH.ShowMessageBox("Nie zapisano elementu z powodu nieokreslonych błędów", TypeOfMessage.Error);
            }
        }




        /// <summary>
        /// The error text is built by concatenating the results of the Validation calls that apply
        /// to the given property name. When two checks both return text, the messages are joined
        /// with no separator. A property with no case returns null, not an empty string.
        /// </summary>
        protected override string getError(string propertyName)
        {

            string error = "";

            switch (propertyName)
            {
                case ImiePropertyName:
                    // For the first name, the required check uses the label "Imię", and the name
                    // check is called with true. For the surname, the required check uses the
                    // property-name constant as its label, and the name check is called with
                    // false.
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

                case PESELPropertyName:
                    error += Validation.IsRequired(PESEL, PESELPropertyName);
                    // The PESEL is checked against the current DataUrodzenia value, so its result
                    // depends on the birth date as well as on the PESEL string.
                    error += Validation.IsPESEL(PESEL, DataUrodzenia);
                    break;

                case IdUprawnieniePracownikaPropertyName:
                    // This calls the int overload of IsRequired with a readable label for the
                    // selection.
                    error += Validation.IsRequired(IdUprawnieniePracownika, "Rodzaj uprawnienia");
                    break;

                case NumerDokumentuPropertyName:
                    error += Validation.IsRequired(NumerDokumentu, "Numer dokumentu tożsamości");
                    break;
                case IdDokumentTozsamosciPropertyName:
                    error += Validation.IsRequired(IdDokumentTozsamosci, "Dokument tożsamości");
                    break;

                case NIPPropertyName:
                    error += Validation.IsNIP(NIP);
                    break;

                case MiejscowoscPropertyName:
                    // The address text fields (Miejscowosc, Ulica, Gmina and Kraj) are checked
                    // only for an uppercase first letter. None of them has a required check.
                    error += Validation.IsFirstLetterUpper(Miejscowosc);
                    break;

                case UlicaPropertyName:
                    error += Validation.IsFirstLetterUpper(Ulica);
                    break;

                case GminaPropertyName:
                    error += Validation.IsFirstLetterUpper(Gmina);
                    break;

                case KrajPropertyName:
                    error += Validation.IsFirstLetterUpper(Kraj);
                    break;

                case KodPocztowyPropertyName:
                    // The postal code has only a format check. NumerDomu, NumerLokalu, Dodatkowe
                    // and IdWojewodztwo have no case here.
                    error += Validation.IsZipCode(KodPocztowy);
                    break;

                default:
                    // Names that are not listed above, including the birth date, get null here.
                    // This replaces the empty string the method started with.
                    error = null;
                    break;
            }
            return error;
        }
    }
}
