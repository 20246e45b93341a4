/*
 * Supplies reservation view models to views and holds the static data they need. The main
 * reservation view model is created once and shared, and RoomsCollection wraps its SelectedRooms.
 * Every other property builds a new instance on each read. Views that work on an existing
 * reservation or operation read static fields, which callers must fill before reading the
 * property, or an exception is thrown.
 */
using GalaSoft.MvvmLight;
using System;
using ZarzadzanieHotelem.ViewModel.ReservationViewModel;

namespace ZarzadzanieHotelem.ViewModel.Locators
{
    /// <summary>
    /// Klasa dostarczająca kontekst dla widoków operujących na rezerwacjach.
    /// </summary>
    class ReservationLocator
    {
        /// <summary>
        /// Filled on the first GetActualReservationViewModel call and kept for the life of the
        /// process, so all readers share one instance.
        /// </summary>
        private static ReservationMainViewModel reservationViewModel = null;

        /// <summary>
        /// Static hand-off fields. They are not cleared after use, so a later read sees the last
        /// value assigned.
        /// </summary>
        public static Model.TypesForView.TimePeroid ActualRezervation = null;
        public static Model.TypesForView.ReservationToDrawInCalendar ActualChageStateRezervation = null;
        public static int? IdOperacjiDoRozliczenia = null;
        
        public static ReservationMainViewModel GetActualReservationViewModel()
        {
            if (reservationViewModel == null)
                reservationViewModel = new ReservationMainViewModel();
            return reservationViewModel;
        }

        public ReservationMainViewModel Reservation
        {
            get
            {
                return GetActualReservationViewModel();
            }
        }

        public ReservationRoomCollectionViewModel RoomsCollection
        {
            get
            {                
                // Each read returns a new collection view model, but it always works over the
                // SelectedRooms of the shared main view model.
                return new ReservationRoomCollectionViewModel(GetActualReservationViewModel().SelectedRooms);
            }
        }

        public ReservationMakeReservationViewModel ReservationMakeReservation
        {
            get
            {
                // Throws rather than build the view model without data when ActualRezervation has
                // not been set first.
                if (ActualRezervation == null) throw new Exception("Wybierając widok tworzenia rezerwacji należy udostępnić obiekt przechowujący dane rezerwacji"); 
                return new ReservationMakeReservationViewModel(ActualRezervation);
            }
        }

        public ReservationChangeStanOfReservationViewModel ReservationChangeStanOfReservation
        {
            get
            {
                if (ActualChageStateRezervation == null) throw new Exception("Wybierając widok zmiany stanu rezetrwacji obiekt przechowujący dane rezerwacji nie powinien być nullem");
                return new ReservationChangeStanOfReservationViewModel(ActualChageStateRezervation);
            }
        }

        public ReservationSearchViewModel ReservationSearch
        {
            get
            {                
                return new ReservationSearchViewModel();
            }
        }

        public ReservationRozliczenieViewModel ReservationRozliczenie
        {
            get
            {
                if (IdOperacjiDoRozliczenia == null) throw new Exception("Wybierając widok obsługujący rozliczenie operacji zmienna id nie powinna mieć wartości null");

                // .Value is reached only after the null check above, so it cannot throw here.
                return new ReservationRozliczenieViewModel(IdOperacjiDoRozliczenia.Value);
            }
        }

 
    }
}
