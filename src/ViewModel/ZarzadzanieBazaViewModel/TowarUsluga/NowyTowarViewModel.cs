/*
 * Backs the form that creates or edits one goods/service record (TowarUsluga). The constructor
 * either loads an existing row by id through the shared context db or starts a blank entity. Each
 * bound property then reads and writes straight through to that entity, raising changing/changed
 * notifications only when the value really differs. The three combo lists are requeried from the
 * database on every read, and getError supplies the validation text for each property. save marks
 * the entity as Modified or Added and commits it, then sends a null message under
 * WszystkieTowaryViewModel's type name, reports the outcome and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GalaSoft.MvvmLight.Messaging;

using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model.TypesForView;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.TowarUsluga
{
    public class NowyTowarViewModel : WindowToChangeDataViewModel<ZarzadzanieHotelem.Model.Entities.TowarUsluga>
    {
        /// <summary>
        /// idMofyditiedObject is read only in edit mode; in create mode it is ignored. Find looks
        /// among entities the context already tracks before querying, and yields null when no row
        /// has that key, in which case item stays null.
        /// </summary>
        public NowyTowarViewModel(bool isModifityVersion, int idMofyditiedObject, string title)
        {
            this.Title = title;

            // Kept so that save can choose between updating an existing row and inserting a new
            // one, and pick the matching success text.
            this.isModifityVersion = isModifityVersion;
            if (isModifityVersion)
                item = db.TowaryUslugi.Find(idMofyditiedObject);
            else
                item = new ZarzadzanieHotelem.Model.Entities.TowarUsluga();   
        }

        #region item properties

        /// <summary>
        /// getError switches on these constants and the setters pass them to the notifications, so
        /// each must equal its property's name; renaming a property without its constant breaks
        /// both validation and change notification.
        /// </summary>
        public const string NazwaPropertyName = "Nazwa";
        public const string OpisPropertyName = "Opis";
        public const string PKWiUPropertyName = "PKWiU";
        public const string UrlObrazekPropertyName = "UrlObrazek";
        public const string IdJednostkaMiaryPropertyName = "IdJednostkaMiary";
        public const string IdKategoriaTowarUslugaPropertyName = "IdKategoriaTowarUsluga";
        public const string IdTypTowaruUslugiPropertyName = "IdTypTowaruUslugi";

        public string Nazwa
        {
            get
            {
                return item.Nazwa;
            }

            set
            {
                // Returning early on an equal value means re-assigning the same text, for example
                // a binding writing back what it just read, raises no notifications.
                if (item.Nazwa == value)
                {
                    return;
                }

                RaisePropertyChanging(NazwaPropertyName);
                item.Nazwa = value;
                RaisePropertyChanged(NazwaPropertyName);
            }
        }

        public string Opis
        {
            get
            {
                return item.Opis;
            }

            set
            {
                if (item.Opis == value)
                {
                    return;
                }

                RaisePropertyChanging(OpisPropertyName);
                item.Opis = value;
                RaisePropertyChanged(OpisPropertyName);
            }
        }

        public string PKWiU
        {
            get
            {
                return item.PKWiU;
            }

            set
            {
                if (item.PKWiU == value)
                {
                    return;
                }

                RaisePropertyChanging(PKWiUPropertyName);
                item.PKWiU = value;
                RaisePropertyChanged(PKWiUPropertyName);
            }
        }

        public string UrlObrazek
        {
            get
            {
                return item.UrlObrazek;
            }

            set
            {
                if (item.UrlObrazek == value)
                {
                    return;
                }

                RaisePropertyChanging(UrlObrazekPropertyName);
                item.UrlObrazek = value;
                RaisePropertyChanged(UrlObrazekPropertyName);
            }
        }

        /// <summary>
        /// The three id properties hold foreign keys chosen from the combo lists below, whose Key
        /// values are those same ids.
        /// </summary>
        public int IdJednostkaMiary
        {
            get
            {
                return item.IdJednostkaMiary;
            }

            set
            {
                if (item.IdJednostkaMiary == value)
                {
                    return;
                }

                RaisePropertyChanging(IdJednostkaMiaryPropertyName);
                item.IdJednostkaMiary = value;
                RaisePropertyChanged(IdJednostkaMiaryPropertyName);
            }
        }

        public int IdKategoriaTowarUsluga
        {
            get
            {
                return item.IdKategoriaTowarUsluga;
            }

            set
            {
                if (item.IdKategoriaTowarUsluga == value)
                {
                    return;
                }

                RaisePropertyChanging(IdKategoriaTowarUslugaPropertyName);
                item.IdKategoriaTowarUsluga = value;
                RaisePropertyChanged(IdKategoriaTowarUslugaPropertyName);
            }
        }

        public int IdTypTowaruUslugi
        {
            get
            {
                return item.IdTypTowaruUslugi;
            }

            set
            {
                if (item.IdTypTowaruUslugi == value)
                {
                    return;
                }

                RaisePropertyChanging(IdTypTowaruUslugiPropertyName);
                item.IdTypTowaruUslugi = value;
                RaisePropertyChanged(IdTypTowaruUslugiPropertyName);
            }
        }

        #endregion
        #region Combo

        /// <summary>
        /// Each read runs a new query, so the list is rebuilt and not cached. AsNoTracking keeps
        /// the loaded units out of db's change tracker, so the later SaveChanges in save ignores
        /// them. Only units with Dostepnosc set are listed, so a record pointing at a unit since
        /// flagged unavailable will find no matching entry here.
        /// </summary>
        public List<KeyAndValue> JednostkiMiary
        {
            get
            {
                return
                    db.JednostkiMiary.AsNoTracking().Where(jednostkaMiary => jednostkaMiary.Dostepnosc).
                    Select(
                        jednostkaMiary =>
                        new KeyAndValue {Key = jednostkaMiary.IdJednostkaMiary, Value = jednostkaMiary.Nazwa}).ToList();
            }
        }

        /// <summary>
        /// Same pattern as JednostkiMiary, for product types: a fresh, untracked query over
        /// available rows only, projected to id and name.
        /// </summary>
        public List<KeyAndValue> TypTowaruUslugi
        {
            get
            {
                return
                    db.TypTowaruUslugi.AsNoTracking().Where(typ => typ.Dostepnosc).
                    Select(typ => new KeyAndValue {Key = typ.IdTypTowaruUslugi, Value = typ.Nazwa}).ToList();
            }
        }

        /// <summary>
        /// Same pattern again, for categories.
        /// </summary>
        public List<KeyAndValue> Kategoria
        {
            get
            {
                return
                    db.KategorieTowaryUslugi.AsNoTracking().Where(kategoria => kategoria.Dostepnosc).
                    Select(
                        kategoria => new KeyAndValue {Key = kategoria.IdKategoriaTowarUsluga, Value = kategoria.Nazwa})
                    .ToList();
            }
        }

        #endregion
        #region IDataErrorInfo

        /// <summary>
        /// Returns "" for a validated property, plus whatever Validation.IsRequired reports.
        /// Returns null for properties with no rule, namely Opis and UrlObrazek. Nazwa and PKWiU
        /// are reported under their property names, while the three ids use readable labels.
        /// </summary>
        protected override string getError(string propertyName)
        {
            string result = "";
            switch (propertyName)
            {
                case NazwaPropertyName:
                    result += Validation.IsRequired(Nazwa, NazwaPropertyName);
                    break;
                case PKWiUPropertyName:
                    result += Validation.IsRequired(PKWiU, PKWiUPropertyName);
                    break;
                case IdJednostkaMiaryPropertyName:
                    result += Validation.IsRequired(IdJednostkaMiary, "Jednostka miary");
                    break;

                case IdKategoriaTowarUslugaPropertyName:
                    result += Validation.IsRequired(IdKategoriaTowarUsluga, "Kategoria");
                    break;

                case IdTypTowaruUslugiPropertyName:
                    result += Validation.IsRequired(IdTypTowaruUslugi, "Typ");
                    break;

                default:
                    result = null;
                    break;
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Runs only on an explicit save. On any exception it shows an error and skips close, so
        /// the window stays open with the entered data.
        /// </summary>
        protected override void save()
        {
            try
            {
                if (isModifityVersion)
                {
                    // Marking the whole entity Modified makes SaveChanges write every column of
                    // the row, not only those edited in this window.
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                }
                else
                {
                    // New records must start available, because both the list and the combo
                    // queries show only rows with Dostepnosc set; without this the new item would
                    // not appear.
                    item.Dostepnosc = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Added;
                }
                db.SaveChanges();
                // Sent after a successful commit and before the message box, under the same token
                // that WszystkieTowaryViewModel uses after removals.
                Messenger.Default.Send<object>(null, typeof(WszystkieTowaryViewModel).Name);
                if (isModifityVersion)
                    MessageBoxZH.ShowMessageBox("Zmodyfikowano pomyślnie", TypeOfMessage.Information);
                else
                    MessageBoxZH.ShowMessageBox("Zapisano pomyślnie", TypeOfMessage.Information);
                close();
            }
            catch (System.Exception)
            {
                MessageBoxZH.ShowMessageBox("Nie zapisano elementu z powodu nieokreslonych błędów", TypeOfMessage.Error);
            }
        }
    }
}
