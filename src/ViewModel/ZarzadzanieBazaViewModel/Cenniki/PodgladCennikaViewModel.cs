/*
 * Presents one room price list read-only. The constructor loads the list's name and dates, then
 * turns each available position into a CenaStandarduDlaPodgladu row holding the net and gross
 * price, the standard name and the VAT rate. Nothing here is edited or saved. The properties raise
 * no change notifications, so their values are fixed once construction ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using System.Windows;
using ZarzadzanieHotelem.Model;
using GalaSoft.MvvmLight.Command;
using ZarzadzanieHotelem.Model.Entities;


namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Cenniki
{
    /// <summary>
    /// The db context inherited from DatabaseViewModel serves both queries in the constructor.
    /// </summary>
    public class PodgladCennikaViewModel : DatabaseViewModel
    {
        private string nazwaCennika;
        public string NazwaCennika
        {
            get
            {
                return nazwaCennika;
            }
            set
            {
                nazwaCennika = value;
            }
        }

        private DateTime dataRozpoczecia;

        public DateTime DataRozpoczecia
        {
            get
            {
                return dataRozpoczecia;
            }
            set
            {
                dataRozpoczecia = value;
            }
        }

        private DateTime? dataZakonczenia;

        public DateTime? DataZakonczenia
        {
            get
            {
                return dataZakonczenia;
            }
            set
            {
                dataZakonczenia = value;
            }
        }

        private List<CenaStandarduDlaPodgladu> listaCenStandardow;
        public List<CenaStandarduDlaPodgladu> ListaCenStandardow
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

        /// <summary>
        /// An unknown id leaves the name null, the dates at their default values and the list
        /// empty.
        /// </summary>
        public PodgladCennikaViewModel(int idCennikPokoju)
        {
            ListaCenStandardow = new List<CenaStandarduDlaPodgladu>();
            CennikPokoje cennik = db.CennikiPokoje.Where(cen => cen.IdCennikPokoje == idCennikPokoju).FirstOrDefault();
            if (cennik != null)
            {
                NazwaCennika = cennik.Nazwa;
                DataRozpoczecia = cennik.DataRozpoczecia;
                DataZakonczenia = cennik.DataZakonczenia;
                // Only positions still marked available are shown. Positions replaced when a list
                // was edited and saved are marked unavailable, so they are left out.
                foreach (PozycjaCennikaPokoje poz in db.PozycjeCennikaPokoje.Where(pc => pc.IdCennikPokoje == idCennikPokoju && pc.Dostepnosc == true).ToList())
                {
                    // Gross is computed at load time from the rate's current Wartosc as net + net
                    // × rate / 100. For example, net 150 at a rate of 8 gives 150 + 12 = 162.
                    ListaCenStandardow.Add(new CenaStandarduDlaPodgladu()
                    {
                        CenaNetto = poz.CenaNetto,
                        CenaBrutto = poz.CenaNetto + poz.CenaNetto * poz.StawkaVat.Wartosc / 100,
                        NazwaStandardu = poz.StandardPokoju.Nazwa,
                        NazwaStawkiVat = poz.StawkaVat.Nazwa,
                        WartoscStawkiVat = poz.StawkaVat.Wartosc
                    });
                }
            }
        }
    }

    /// <summary>
    /// Plain data holder for one preview row. It needs no change notification because rows are only
    /// filled during construction.
    /// </summary>
    public class CenaStandarduDlaPodgladu
    {
        private string nazwaStandardu;

        public string NazwaStandardu
        {
            get
            {
                return nazwaStandardu;
            }
            set
            {
                nazwaStandardu = value;
            }
        }
        private string nazwaStawkiVat;

        public string NazwaStawkiVat
        {
            get
            {
                return nazwaStawkiVat;
            }
            set
            {
                nazwaStawkiVat = value;
            }
        }
        private decimal wartoscStawkiVat;

        public decimal WartoscStawkiVat
        {
            get
            {
                return wartoscStawkiVat;
            }
            set
            {
                wartoscStawkiVat = value;
            }
        }
        private decimal cenaNetto;

        public decimal CenaNetto
        {
            get
            {
                return cenaNetto;
            }
            set
            {
                cenaNetto = value;
            }
        }
        private decimal cenaBrutto;

        public decimal CenaBrutto
        {
            get
            {
                return cenaBrutto;
            }
            set
            {
                cenaBrutto = value;
            }
        }
    }
}
