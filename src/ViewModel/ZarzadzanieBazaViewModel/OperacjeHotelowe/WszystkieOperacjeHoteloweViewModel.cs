/*
 * Loads hotel operations from the database into a list of flat view rows for display. The
 * overridden loadMainList keeps only records whose Dostepnosc flag is true. It turns each one into
 * an OperacjaHotelowaForView that joins in the guest, contractor and employee names and the status
 * name. An empty SearchText loads all of these records; otherwise only those whose status name or
 * employee first or last name contains the text are kept.
 */
using ZarzadzanieHotelem.Model;
using System.Linq;
using ZarzadzanieHotelem.Model.EntitiesForView;
using ZarzadzanieHotelem.Model.Entities;
using System;
using System.Data;
using GalaSoft.MvvmLight.Command;
using iTextSharp.text.pdf;
using iTextSharp.text;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.OperacjeHotelowe
{
    public class WszystkieOperacjeHoteloweViewModel : WindowToDisplayData<OperacjaHotelowaForView>
    {
        /// <summary>
        /// The caller's title is stored in Title, and null is passed to the base constructor.
        /// </summary>
        public WszystkieOperacjeHoteloweViewModel(String title) : base(null)
        {
            Title = title;
        }

        public RelayCommand AddCommand
        {
            get
            {
                return null;
            }
        }
        public RelayCommand ModifityCommand
        {
            get
            {
                return null;
            }
        }
        public RelayCommand RemoveCommand
        {
            get
            {
                return null;
            }
        }

 
        /// <summary>
        /// Replaces MainList with a new list built by one LINQ query whose shape depends on
        /// SearchText.
        /// </summary>
        protected override void loadMainList()
        {
            // A null or empty SearchText skips the text filter, so every record with Dostepnosc
            // set is listed.
            if(String.IsNullOrEmpty(SearchText))
            {
                try
                {
                    // A missing guest is shown as "---". For the contractor, Nazwa is used when it
                    // is not null; otherwise the surname comes first, for example Nazwa null,
                    // Nazwisko "Nowak" and Imie "Jan" give "Nowak Jan".
                    MainList = db.OperacjeHotelowe.Where(operacje => operacje.Dostepnosc).Select
                        (operacje => new OperacjaHotelowaForView
                        {
                            Id = operacje.IdOperacjaHotelowa,
                            GoscHotelowyDane = operacje.GoscHotelowy == null ? "---" : operacje.GoscHotelowy.Imie + " " + operacje.GoscHotelowy.Nazwisko,
                            KontrahentDane = operacje.Kontrahent.Nazwa ?? operacje.Kontrahent.Nazwisko + " " + operacje.Kontrahent.Imie,
                            PracownikDane = operacje.Pracownik.Imie + " " + operacje.Pracownik.Nazwisko,
                            DataPotwierdzeniaRezerwacji = operacje.DataPotwierdzeniaRezerwacji,
                            DataRezerwacji = operacje.DataRezerwacji,
                            DataRozpoczeciaPobytu = operacje.DataRozpoczeciaPobytu,
                            DataUregulowaniaPlatnosci = operacje.DataUregulowaniaPlatnosci,
                            DataZakonczeniaPobytu = operacje.DataZakonczeniaPobytu,
                            IloscDni = operacje.IloscDni,
                            Status = operacje.StatusOperacjiHotelowej.Nazwa
                        }).ToList();
                }
                catch (Exception)
                {
                    // MainList is not assigned when the query throws, so it keeps its earlier
                    // contents while the error message is shown.
                    MessageBoxZH.ShowMessageBox("Wystąpił błąd podczas wykonywania operacji na bazie danych", TypeOfMessage.Error);
                }
            }
            else
            {
                // Both sides are uppercased, so the match ignores case. For example, "kow" becomes
                // "KOW" and matches Nazwisko "Kowalski". A missing employee is shown as "---" in
                // this branch.
                MainList = db.OperacjeHotelowe.Where(operacje => operacje.Dostepnosc && (operacje.StatusOperacjiHotelowej.Nazwa.ToUpper().Contains(SearchText.ToUpper()) || operacje.Pracownik.Imie.ToUpper().Contains(SearchText.ToUpper()) ||
                operacje.Pracownik.Nazwisko.ToUpper().Contains(SearchText.ToUpper()))).Select
                        (operacje => new OperacjaHotelowaForView
                        {
                            Id = operacje.IdOperacjaHotelowa,
                            GoscHotelowyDane = operacje.GoscHotelowy == null ? "---" : operacje.GoscHotelowy.Imie + " " + operacje.GoscHotelowy.Nazwisko,
                            KontrahentDane = operacje.Kontrahent.Nazwa ?? operacje.Kontrahent.Nazwisko + " " + operacje.Kontrahent.Imie,
                            PracownikDane = operacje.Pracownik == null ? "---" : operacje.Pracownik.Imie + " " + operacje.Pracownik.Nazwisko,
                            DataPotwierdzeniaRezerwacji = operacje.DataPotwierdzeniaRezerwacji,
                            DataRezerwacji = operacje.DataRezerwacji,
                            DataRozpoczeciaPobytu = operacje.DataRozpoczeciaPobytu,
                            DataUregulowaniaPlatnosci = operacje.DataUregulowaniaPlatnosci,
                            DataZakonczeniaPobytu = operacje.DataZakonczeniaPobytu,
                            IloscDni = operacje.IloscDni,
                            Status = operacje.StatusOperacjiHotelowej.Nazwa
                        }).ToList();
            }
        }
        protected override void removeElements()
        {
            
        }
        protected override void add()
        {
            
        }
        protected override void modyfity()
        {
            
        }
    }
}
