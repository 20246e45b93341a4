/*
 * Backs the form for adding or editing a unit of measure, with a full name `Nazwa` and an
 * abbreviation `Skrot`. The constructor picks the entity: an existing one found by id in edit
 * mode, or a new blank one. The two properties read and write that entity directly. `save` inserts
 * or updates it, notifies the unit list and closes the window.
 */
using System;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model;
using GalaSoft.MvvmLight.Messaging;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.JednostkaMiary
{
    public class NowaJednostkaMiaryViewModel : WindowToChangeDataViewModel<Model.Entities.JednostkaMiary>
    {
        #region KonstruktorKlasy
        /// <summary>
        /// Edit mode looks up the record in the shared context, so `save` can mark that same
        /// tracked object as Modified.
        /// </summary>
        public NowaJednostkaMiaryViewModel(
            bool isModifityVersion,
            int idMofyditiedObject,
            string title)
        {
            this.Title = title;
            this.isModifityVersion = isModifityVersion;
            if (isModifityVersion)
                item = db.JednostkiMiary.Find(idMofyditiedObject);
            else
                item = new Model.Entities.JednostkaMiary();
        }
        #endregion KonstruktorKlasy

        #region WlasciwosciKlasy

        #region Nazwa
        public const string NazwaPropertyName = "Nazwa";

        public string Nazwa
        {
            get
            {
                return item.Nazwa;
            }

            // Returns early when the value is unchanged, so no change notifications are raised.
            set
            {
                if (item.Nazwa == value)
                {
                    return;
                }

                RaisePropertyChanging(NazwaPropertyName);
                item.Nazwa = value;
                RaisePropertyChanged(NazwaPropertyName);
            }
        }
        #endregion Nazwa

        #region Skrot
        public const string SkrotPropertyName = "Skrot";

        public string Skrot
        {
            get
            {
                return item.Skrot;
            }

            set
            {
                if (item.Skrot == value)
                {
                    return;
                }

                RaisePropertyChanging(SkrotPropertyName);
                item.Skrot = value;
                RaisePropertyChanged(SkrotPropertyName);
            }
        }
        #endregion Skrot

        #endregion WlasciwosciKlasy

        #region MetodyKlasy

        /// <summary>
        /// A new unit gets `Dostepnosc` set to true before it is added. Edits keep their current
        /// availability.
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
                // The token is the unit list view model's class name, so recipients registered
                // with that name can reload after the save.
                Messenger.Default.Send<object>(null, typeof(WszytkieJednostkiMiaryViewModel).Name);

                if (isModifityVersion)
                    MessageBoxZH.ShowMessageBox(
                        "Zmodyfikowano pomyślnie",
                        TypeOfMessage.Information);
                else
                    MessageBoxZH.ShowMessageBox(
                        "Zapisano pomyślnie",
                        TypeOfMessage.Information);
                // Reached only after a successful save. When an exception is caught, the window
                // stays open and only the error message is shown.
                close();
            }
            catch (Exception)
            {
                MessageBoxZH.ShowMessageBox(
                    "Nie zapisano elementu z powodu nieokreslonych błędów",
                    TypeOfMessage.Error);
            }
        }

        /// <summary>
        /// Both fields are required. Only `IsRequired` checks run here, and any property not listed
        /// returns null.
        /// </summary>
        protected override string getError(string propertyName)
        {
            string error = "";
            switch (propertyName)
            {
                case SkrotPropertyName:
                    error += Validation.IsRequired(Skrot, "Skrót");
                    break;
                case NazwaPropertyName:
                    error += Validation.IsRequired(Nazwa, NazwaPropertyName);
                    break;
                default:
                    error = null;
                    break;
            }
            return error;
        }

        #endregion MetodyKlasy
    }
}
