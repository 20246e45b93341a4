/*
 * Backs a form that creates a new invoice line or edits an existing one. The properties read and
 * write the underlying PozycjaFaktury entity directly. The constructor picks the entity, either an
 * existing row found by id or a fresh object. It also fills the VAT-rate and unit-of-measure
 * lookup lists the form chooses from. sendData does not write to the database. It marks the entity
 * available and passes it through ChoiceStorage.ObjectFromChoice, then sends the
 * "ChoiceLayerMSGClose" message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model.TypesForView;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.PozycjaFaktury
{
    public class NowaPozycjaFakturyViewModel : WindowToChangeDataViewModel<Model.Entities.PozycjaFaktury>
    {
        /// <summary>
        /// With isModifityVersion true, idMofyditiedObject selects the row to edit. Otherwise the
        /// id is not read and a new entity is created.
        /// </summary>
        public NowaPozycjaFakturyViewModel(Boolean isModifityVersion, int idMofyditiedObject, String title)
            : base()
        {
            Title = title;
            this.isModifityVersion = isModifityVersion;
            if (isModifityVersion)
            {
                // DbSet.Find looks the row up by primary key. It returns entities already tracked
                // by the context without a new query.
                item = db.PozycjeFaktury.Find(idMofyditiedObject);
            }
            else
            {
                item = new Model.Entities.PozycjaFaktury();
            }

            // Only rates with Dostepnosc set are offered. AdditionalValue carries the rate's
            // Wartosc next to its name, so the numeric value travels with each choice.
            StawkiVat = (from s in db.StawkiVat
                         where s.Dostepnosc
                         select new KeyAndValue
                         {
                             Key = s.IdStawkaVat,
                             Value = s.Nazwa,
                             AdditionalValue = s.Wartosc
                         }).ToList();
            // Units of measure are likewise limited to those with Dostepnosc set. They carry only
            // id and name.
            JednostkiMiary = (from j in db.JednostkiMiary
                              where j.Dostepnosc
                              select new KeyAndValue
                              {
                                  Key = j.IdJednostkaMiary,
                                  Value = j.Nazwa
                              }).ToList();
        }

        /// <summary>
        /// These strings are passed to RaisePropertyChanging and RaisePropertyChanged. Each must
        /// equal its property's name, or bindings will not see the change.
        /// </summary>
        public const string CenaNettoPropertyName = "CenaNetto";
        public const string IdJednostkaMiaryPropertyName = "IdJednostkaMiary";
        public const string IdStawkaVatPropertyName = "IdStawkaVat";
        public const string IloscPropertyName = "Ilosc";
        public const string NazwaPropertyName = "Nazwa";
        public const string PKWIUPropertyName = "PKWIU";

        public decimal CenaNetto
        {
            get
            {
                return item.CenaNetto;
            }

            set
            {
                // Writing the same value again returns early, so no change notifications are
                // raised.
                if (item.CenaNetto == value)
                {
                    return;
                }

                // Changing is raised before the entity field is written and Changed after it.
                // Listeners see the old value first, then the new one.
                RaisePropertyChanging(CenaNettoPropertyName);
                item.CenaNetto = value;
                RaisePropertyChanged(CenaNettoPropertyName);
            }
        }
        public decimal Ilosc
        {
            get
            {
                return item.Ilosc;
            }

            set
            {
                if (item.Ilosc == value)
                {
                    return;
                }

                RaisePropertyChanging(IloscPropertyName);
                item.Ilosc = value;
                RaisePropertyChanged(IloscPropertyName);
            }
        }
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
        /// <summary>
        /// The id chosen here should match a Key from StawkiVat, because the form's choices come
        /// from that list.
        /// </summary>
        public int IdStawkaVat
        {
            get
            {
                return item.IdStawkaVat;
            }

            set
            {
                if (item.IdStawkaVat == value)
                {
                    return;
                }

                RaisePropertyChanging(IdStawkaVatPropertyName);
                item.IdStawkaVat = value;
                RaisePropertyChanged(IdStawkaVatPropertyName);
            }
        }
        /// <summary>
        /// String == compares by value, so retyping the same name raises no notification.
        /// </summary>
        public string Nazwa
        {
            get
            {
                return item.Nazwa;
            }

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
        public string PKWIU
        {
            get
            {
                return item.PKWIU;
            }

            set
            {
                if (item.PKWIU == value)
                {
                    return;
                }

                RaisePropertyChanging(PKWIUPropertyName);
                item.PKWIU = value;
                RaisePropertyChanged(PKWIUPropertyName);
            }
        }

        /// <summary>
        /// Set once in the constructor. The setter raises no notification, so assigning a new list
        /// later does not refresh a bound view.
        /// </summary>
        List<KeyAndValue> stawkiVat;
        public List<KeyAndValue> StawkiVat
        {
            get
            {
                return stawkiVat;
            }
            set
            {
                stawkiVat = value;
            }
        }

        List<KeyAndValue> jednostkiMiary;
        public List<KeyAndValue> JednostkiMiary
        {
            get
            {
                return jednostkiMiary;
            }
            set
            {
                jednostkiMiary = value;
            }
        }

        protected override void sendData()
        {
            try
            {
                // The line is flagged available before it is handed over. This matches the
                // Dostepnosc flag that the lookup queries above filter on.
                item.Dostepnosc = true;
                // The receiver gets the same object as item, not a copy. Later edits made through
                // this view model remain visible to the receiver.
                ChoiceStorage.ObjectFromChoice = item;
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<int>(1, "ChoiceLayerMSGClose");
            }
            catch (Exception)
            {
                // Any exception while handing over the item shows a Polish error message box
                // instead of propagating.
                MessageBoxZH.ShowMessageBox("Nie przesłano elementu z powodu nieokreslonych błędów", TypeOfMessage.Error);
            }
        }
        protected override void save() { }
        protected override string getError(string propertyName) { return null; }
    }
}
