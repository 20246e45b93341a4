/*
 * Shows available invoices in a grid as FakturaForView rows built inside the database query from
 * each invoice and its payment method, contractor and employee. Searching matches the invoice
 * number or the employee's first name or surname, ignoring case. The three RelayCommand properties
 * can be set only from within this class.
 */
using System.Linq;
using GalaSoft.MvvmLight.Command;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.EntitiesForView;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Faktury
{
    /// <summary>
    /// ViewModel wszystkie faktury
    /// </summary>
    public class WszystkieFakturyViewModel : WindowToDisplayData<FakturaForView>
    {
        /// <summary>
        /// The caller's string becomes the window title, and the base constructor is given null.
        /// </summary>
        public WszystkieFakturyViewModel(string title)
            : base(null)
        {
            Title = title;
        }

        /// <summary>
        /// Komenda dodania elementu
        /// </summary>
        public RelayCommand AddCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Komenda modyfikacji elementu
        /// </summary>
        public RelayCommand ModifityCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Komenda usunięcia elementu
        /// </summary>
        public RelayCommand RemoveCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Ładowanie list ogólnych okna
        /// </summary>
        protected override void loadMainList()
        {
            // A null or empty search lists every invoice with Dostepnosc set.
            if (string.IsNullOrEmpty(SearchText))
            {
                // The projection to FakturaForView is part of the query, so only the listed
                // columns are read and ToList materialises them.
                MainList = (from faktura
                            in db.Faktury.Where(faktura => faktura.Dostepnosc)
                            select new FakturaForView
                            {
                                // KontrahentDane uses the contractor's Nazwa when it is not null.
                                // Otherwise it is the surname, a space and the first name.
                                // PracownikDane puts the first name before the surname.
                                Id = faktura.IdFaktura,
                                DataWystawienia = faktura.DataWystawienia,
                                FormaZaplaty = faktura.FormaZaplaty.Nazwa,
                                KontrahentDane = faktura.Kontrahent.Nazwa ?? faktura.Kontrahent.Nazwisko + " " + faktura.Kontrahent.Imie,
                                KwotaRazem = faktura.KwotaRazem,
                                NumerFaktury = faktura.NumerFaktury,
                                PracownikDane = faktura.Pracownik.Imie + " " + faktura.Pracownik.Nazwisko
                            }).ToList();
            }
            else
            {
                // The search matches the invoice number, the employee's first name or the
                // employee's surname, upper-casing both sides. Contractor fields are not searched,
                // so the text "12" finds any invoice whose number contains 12.
                MainList = (from faktura
                            in db.Faktury.Where(faktura => faktura.Dostepnosc
                            && (faktura.NumerFaktury.ToUpper().Contains(SearchText.ToUpper())
                            || (faktura.Pracownik.Imie.ToUpper().Contains(SearchText.ToUpper()))
                            || faktura.Pracownik.Nazwisko.ToUpper().Contains(SearchText.ToUpper())))
                            select new FakturaForView
                            {
                                // The projection matches the unfiltered branch, so both branches
                                // fill the grid with the same columns.
                                Id = faktura.IdFaktura,
                                DataWystawienia = faktura.DataWystawienia,
                                FormaZaplaty = faktura.FormaZaplaty.Nazwa,
                                KontrahentDane = faktura.Kontrahent.Nazwa ?? faktura.Kontrahent.Nazwisko + " " + faktura.Kontrahent.Imie,
                                KwotaRazem = faktura.KwotaRazem,
                                NumerFaktury = faktura.NumerFaktury,
                                PracownikDane = faktura.Pracownik.Imie + " " + faktura.Pracownik.Nazwisko
                            }).ToList();
            }
        }

        /// <summary>
        /// Usuwanie elementów
        /// </summary>
        protected override void removeElements()
        {
            
        }

        /// <summary>
        /// Dodawanie elementów
        /// </summary>
        protected override void add()
        {
            
        }

        /// <summary>
        /// Modofikacja elementu
        /// </summary>
        protected override void modyfity()
        {
            
        }
    }
}
