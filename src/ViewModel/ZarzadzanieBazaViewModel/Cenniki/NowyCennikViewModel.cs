/*
 * Builds the form for creating or editing a room price list. It loads the target CennikPokoje,
 * takes the list with no end date as the previous one, and prepares one price row for each
 * available room standard. A row is prefilled from the previous list's matching available
 * position, and it recomputes its gross price on every change. On save, every row must pass its
 * own check before anything is written. The previous list is then closed, the list is stored,
 * older positions of an edited list are marked unavailable, and a fresh position is added for each
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using ZarzadzanieHotelem.Model;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model.TypesForView;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Cenniki
{
    public class NowyCennikViewModel : WindowToChangeDataViewModel<CennikPokoje>
    {
        /// <summary>
        /// One editable row of the form: the net price and VAT rate for a single room standard,
        /// with the gross price kept in ObliczonaCena. All rows built in one constructor call share
        /// the same list of selectable rates.
        /// </summary>
        public class CenaStandarduPokojuViewModel : ObservableObject
        {

            public const string IdStandarduPokojuPropertyName = "IdStandarduPokoju";
            private int idStandarduPokoju;




            public string Nazwa { get; set; }

            public int IdStandarduPokoju
            {
                get
                {
                    return idStandarduPokoju;
                }
                set
                {
                    if (idStandarduPokoju == value)
                    {
                        return;
                    }

                    RaisePropertyChanging(IdStandarduPokojuPropertyName);
                    idStandarduPokoju = value;
                    RaisePropertyChanged(IdStandarduPokojuPropertyName);
                }
            }

            public const string CenaPropertyName = "Cena";
            private decimal cena = 0;

            public decimal Cena
            {
                get
                {
                    return cena;
                }
                set
                {
                    if (cena == value)
                    {
                        return;
                    }

                    RaisePropertyChanging(CenaPropertyName);
                    cena = value;
                    ObliczonaCena = obliczBrutto();
                    RaisePropertyChanged(CenaPropertyName);
                }
            }

            public const string ObliczonaCenaPropertyName = "ObliczonaCena";
            private decimal obliczonaCena = 0;

            public decimal ObliczonaCena
            {
                get
                {
                    return obliczonaCena;
                }
                set
                {
                    if (obliczonaCena == value)
                    {
                        return;
                    }

                    RaisePropertyChanging(ObliczonaCenaPropertyName);
                    obliczonaCena = value;
                    RaisePropertyChanged(ObliczonaCenaPropertyName);
                }
            }
            public const string IdStawkiVatDlaCenyPropertyName = "IdStawkiVatDlaCeny";
            private int? idStawkiVatDlaCeny = null;

            /// <summary>
            /// Null means no rate has been chosen yet. The row then fails CzyWypelnionoPoprawnie,
            /// and save stops before writing.
            /// </summary>
            public int? IdStawkiVatDlaCeny
            {
                get
                {
                    return idStawkiVatDlaCeny;
                }
                set
                {
                    if (idStawkiVatDlaCeny == value)
                    {
                        return;
                    }

                    RaisePropertyChanging(IdStawkiVatDlaCenyPropertyName);
                    idStawkiVatDlaCeny = value;
                    ObliczonaCena = obliczBrutto();
                    RaisePropertyChanged(IdStawkiVatDlaCenyPropertyName);
                }
            }


            public List<KeyAndValue> ListaStawkiVat { get; set; }


            public CenaStandarduPokojuViewModel(int idStandarduPokoju, List<KeyAndValue> stawkiVat, string nazwa)
            {
                this.idStandarduPokoju = idStandarduPokoju;
                ListaStawkiVat = stawkiVat;
                Nazwa = nazwa;

            }

            /// <summary>
            /// Gross = net + net × rate / 100, where the rate is the AdditionalValue of the entry
            /// whose Key matches the chosen id. For net 200 and a rate of 23 this gives 200 + 46 =
            /// 246. With no rate chosen, the net price is returned unchanged. First needs the
            /// chosen id to be present in ListaStawkiVat, and the constructor only prefills ids
            /// that are.
            /// </summary>
            private decimal obliczBrutto()
            {
                if (idStawkiVatDlaCeny == null)
                    return cena;
                return cena + cena * ListaStawkiVat.Where(stawka => stawka.Key == idStawkiVatDlaCeny).Select(stawka => stawka.AdditionalValue).First()/100;
            }

            /// <summary>
            /// A row is complete when a VAT rate is chosen and the net price is not negative; a
            /// price of zero passes.
            /// </summary>
            public bool CzyWypelnionoPoprawnie()
            {
                if (idStawkiVatDlaCeny == null || cena < 0)
                    return false;
                return true;
            }
        }
        


        public const string NazwaPropertyName = "Nazwa";
        public const string DataRozpoczeciaPropertyName = "DataRozpoczecia";
        public const string DataZakonczeniaPropertyName = "DataZakonczenia";


        /// <summary>
        /// The price list without an end date, found at construction. Save closes it, and it sets
        /// the lower bound for the start date. When the open list itself is being edited, this is
        /// the same object as item.
        /// </summary>
        private CennikPokoje poprzedniCennik = null;

        private List<CenaStandarduPokojuViewModel> listaCenStandardow;
        public List<CenaStandarduPokojuViewModel> ListaCenStandardow
        {
            get
            {
                return listaCenStandardow;
            }
            set
            {
                listaCenStandardow = value;
            }
        }


        public NowyCennikViewModel(bool isModifityVersion, int idMofyditiedObject, string title)
        {
            this.Title = title;
            this.isModifityVersion = isModifityVersion;
            if (isModifityVersion)
            {
                this.item = db.CennikiPokoje.Find(idMofyditiedObject);
            }
            else
            {
                this.item = new CennikPokoje();
            }
            if (!isModifityVersion)
                this.DataRozpoczecia = GeneralHelper.GetSimplyActualDate();
            // If several lists have no end date, FirstOrDefault picks one of them. Null means
            // there is no previous list, so every row starts empty.
            poprzedniCennik = db.CennikiPokoje.FirstOrDefault(cennik => cennik.DataZakonczenia == null);
            // Only available VAT rates are offered. Each is stored as Key = rate id, Value = name,
            // AdditionalValue = the percentage that obliczBrutto uses.
            var stawkiVat = db.StawkiVat.Where(stawka => stawka.Dostepnosc).Select(stawka => new KeyAndValue()
            {
                Key = stawka.IdStawkaVat,
                Value = stawka.Nazwa,
                AdditionalValue = stawka.Wartosc
            }).ToList();
            ListaCenStandardow = new List<CenaStandarduPokojuViewModel>();
            if (poprzedniCennik == null)
            {
                foreach (var standard in db.StandardyPokoi.Where(standard => standard.Dostepnosc))
                {
                    this.ListaCenStandardow.Add(new CenaStandarduPokojuViewModel(standard.IdStandardPokoju, stawkiVat, standard.Nazwa));
                }
            }
            else
            {
                foreach (var standard in db.StandardyPokoi.Where(standard => standard.Dostepnosc).ToList())
                {
                    // Takes the previous list's available position for this standard; a standard
                    // with no such position gets an empty row.
                    PozycjaCennikaPokoje cenaStandarduPoprzeniegoCennika = db.PozycjeCennikaPokoje.Where(poz => poz.IdCennikPokoje == poprzedniCennik.IdCennikPokoje && poz.Dostepnosc == true && poz.IdStandardPokoju == standard.IdStandardPokoju)
                    .FirstOrDefault();

                    if (cenaStandarduPoprzeniegoCennika == null)
                    {
                        this.ListaCenStandardow.Add(new CenaStandarduPokojuViewModel(standard.IdStandardPokoju, stawkiVat, standard.Nazwa));
                    }
                    else
                    {
                        // Setting Cena first makes ObliczonaCena equal the net price, and setting
                        // the rate afterwards turns it into the gross price. A previous rate that
                        // is no longer available becomes null, so the user must choose a rate
                        // again before saving.
                        this.ListaCenStandardow.Add(new CenaStandarduPokojuViewModel(standard.IdStandardPokoju,  stawkiVat, standard.Nazwa)
                        {
                            Cena = cenaStandarduPoprzeniegoCennika.CenaNetto,
                            IdStawkiVatDlaCeny = stawkiVat.Any(stawka => stawka.Key == cenaStandarduPoprzeniegoCennika.IdStawkaVat) ? cenaStandarduPoprzeniegoCennika.IdStawkaVat : (int?)null,
                            
                        });
                    }
                }
            }
        }
        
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

                this.RaisePropertyChanging(NazwaPropertyName);
                item.Nazwa = value;
                this.RaisePropertyChanged(NazwaPropertyName);
            }
        }
        public DateTime DataRozpoczecia
        {
            get
            {
                return item.DataRozpoczecia;
            }

            set
            {
                if (item.DataRozpoczecia == value)
                {
                    return;
                }

                this.RaisePropertyChanging(DataRozpoczeciaPropertyName);
                item.DataRozpoczecia = value;
                this.RaisePropertyChanged(DataRozpoczeciaPropertyName);
            }
        }

        public DateTime? DataZakonczenia
        {
            get
            {
                return item.DataZakonczenia;
            }

            set
            {
                if (item.DataZakonczenia == value)
                {
                    return;
                }

                this.RaisePropertyChanging(DataZakonczeniaPropertyName);
                item.DataZakonczenia = value;
                this.RaisePropertyChanged(DataZakonczeniaPropertyName);
            }
        }
        
        protected override void save()
        {
            // Every row is checked before any write, so a single incomplete row leaves the
            // database untouched.
            foreach(CenaStandarduPokojuViewModel cenaStd in ListaCenStandardow)
            {
                if(!cenaStd.CzyWypelnionoPoprawnie())
                {
                    MessageBoxZH.ShowMessageBox("Proszę poprawnie uzupełnic ceny standardów", TypeOfMessage.Error);
                    return;
                }
            }
            
            try
            {
                if (poprzedniCennik != null)
                {
                    // The previous list ends the day before the new one starts: a start on the
                    // 10th closes it on the 9th. When the open list itself is being edited,
                    // poprzedniCennik is item, and the null assigned just below overrides this
                    // date.
                    poprzedniCennik.DataZakonczenia = DataRozpoczecia.AddDays(-1);
                }
               

                item.DataZakonczenia = null;
                item.Dostepnosc = true;
                // A newly created item is detached, so it is added. An edited item is already
                // tracked; its current positions are marked unavailable rather than deleted, and
                // the rows added below replace them.
                if (db.Entry(item).State == System.Data.Entity.EntityState.Detached)
                    db.CennikiPokoje.Add(item);
                else if (isModifityVersion)
                    foreach (PozycjaCennikaPokoje staraPozycja in db.PozycjeCennikaPokoje.Where(poz => poz.IdCennikPokoje == item.IdCennikPokoje && poz.Dostepnosc).ToList())
                        staraPozycja.Dostepnosc = false;
                // Saving here means item.IdCennikPokoje holds the stored key before the new
                // positions copy it.
                db.SaveChanges();
                foreach (CenaStandarduPokojuViewModel cenaStd in ListaCenStandardow)
                {
                 
                    PozycjaCennikaPokoje pozycjaCennikaPokoje = new PozycjaCennikaPokoje()
                    {
                        CenaNetto = cenaStd.Cena,
                        Dostepnosc = true,
                        IdCennikPokoje = item.IdCennikPokoje,
                        IdStandardPokoju = cenaStd.IdStandarduPokoju,
                        IdStawkaVat = cenaStd.IdStawkiVatDlaCeny.Value                      
                    };
                    db.PozycjeCennikaPokoje.Add(pozycjaCennikaPokoje);
                }
                db.SaveChanges();
                // Sends a null message with the WszystkieCennikiViewModel type name as the token,
                // which notifies the recipients registered under that token.
                Messenger.Default.Send<object>(null, typeof(WszystkieCennikiViewModel).Name);
                if(isModifityVersion)
                    MessageBoxZH.ShowMessageBox("Zmodyfikowano pomyślnie", TypeOfMessage.Information);
                else
                    MessageBoxZH.ShowMessageBox("Zapisano pomyślnie", TypeOfMessage.Information);
                close();
            }
            catch (Exception)
            {
                // Any exception shows a generic error and leaves the window open, since close() is
                // only reached after both saves succeed.
                MessageBoxZH.ShowMessageBox("Nie zapisano elementu z powodu nieokreslonych błędów", TypeOfMessage.Error);
            }
        }


        /// <summary>
        /// Properties without rules return null; checked properties return the collected message,
        /// which is empty when the rule passes. The start date must be strictly later than the
        /// previous list's start: if the previous list starts on the 1st, a start on the 1st fails
        /// and the 2nd passes. This check is skipped when there is no previous list or when the
        /// edited item is that list.
        /// </summary>
        protected override string getError(string propertyName)
        {

            string error = "";
            switch (propertyName)
            {
                case NazwaPropertyName:
                    error += Validation.IsRequired(Nazwa, NazwaPropertyName);
                    break;
                case DataRozpoczeciaPropertyName:
                    if (poprzedniCennik != null && poprzedniCennik != item)
                    {
                        if (DataRozpoczecia <= poprzedniCennik.DataRozpoczecia)
                        {
                            error += "Cennik nie może rozpoczynać się wcześniej niż poprzednio ustanowiony cennik. Data powinna być puźniejsza niż " + poprzedniCennik.DataRozpoczecia.ToShortDateString();
                        }

                    }
                    break;
                default:
                    return null;
            }

            
            return error;

        }
    }


}
