/*
 * Builds the list of orders for display. The query reads db.Zamowienia, keeps only rows whose
 * Dostepnosc flag is true, and projects each into a ZamowienieForView holding id, date, value and
 * the room number reached through OperacjaHotelowa_Pokoj.Pokoj. A non-empty SearchText narrows the
 * same query to matching room numbers, and the finished list replaces MainList in one assignment.
 */
using System.Linq;
using System;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model.EntitiesForView;
using GalaSoft.MvvmLight.Command;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Zamowienie
{
    public class WszystkieZamowieniaViewModel : WindowToDisplayData<ZamowienieForView>
    {
        public WszystkieZamowieniaViewModel(String title) : base(null)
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
        /// Rebuilds MainList from scratch on each call, choosing between an unfiltered query and
        /// one filtered by room number. Both branches project the same four fields, so each row has
        /// the same shape whichever branch ran.
        /// </summary>
        protected override void loadMainList()
        {
            // A null or an empty SearchText both take the unfiltered branch, so clearing the
            // search restores every row whose Dostepnosc is true.
            if (String.IsNullOrEmpty(SearchText))
            {
                MainList = (from zamowienie in db.Zamowienia
                          where zamowienie.Dostepnosc
                          select new ZamowienieForView()
                          {
                              Id = zamowienie.IdZamowienie,
                              Data = zamowienie.Data,
                              Pokoj = zamowienie.OperacjaHotelowa_Pokoj.Pokoj.NumerPokoju,
                              Wartosc = zamowienie.Wartosc
                          }).ToList();
            }
            else 
            {
                // Matching upper-cases both the room number and the search text, so SearchText
                // "2a" matches room "12A" because "2A" is a substring of "12A".
                MainList = (from zamowienie in db.Zamowienia
                            where zamowienie.Dostepnosc && zamowienie.OperacjaHotelowa_Pokoj.Pokoj.NumerPokoju.ToUpper().Contains(SearchText.ToUpper())
                            select new ZamowienieForView()
                            {
                                Id = zamowienie.IdZamowienie,
                                Data = zamowienie.Data,
                                Pokoj = zamowienie.OperacjaHotelowa_Pokoj.Pokoj.NumerPokoju,
                                Wartosc = zamowienie.Wartosc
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
