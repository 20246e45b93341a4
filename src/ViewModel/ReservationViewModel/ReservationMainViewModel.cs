/*
 * Holds the booking calendar's state: the rooms shown, the first date, the length of the visible
 * period and the selected time slot. It starts with every room and a 60-day span from now.
 * Whenever a message with token "WWR" arrives, it replaces the date, span and rooms. Its commands
 * publish a view type under the token "RM" to open the options, rooms, search or new-booking view,
 * and the booking view gets the current selection through a static field set just before.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.TypesForView;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.ViewModel.ReservationViewModel
{
    class ReservationMainViewModel : DatabaseViewModel
    {
        public const string SelectedRoomsPropertyName = "SelectedRooms";
        /// <summary>
        /// The setter compares by reference: adding to the same list raises no notification, so
        /// assign a new list to refresh the view.
        /// </summary>
        private List<RoomToReservationCalendar> selectedRooms = null;

        public const string ActualDatePropertyName = "ActualDate";
        /// <summary>
        /// Includes the time of day, not just the date.
        /// </summary>
        private DateTime actualDate = DateTime.Now;

        public const string NamePropertyName = "Name";
        private string name = "Opcje kalendarza";

        public const string TimePeroidPropertyName = "TimePeroid";
        private TimeSpan timePeroid = TimeSpan.FromDays(60);

        public const string ReservationPropertyName = "Reservation";
        private TimePeroid reservation = null;

        private RelayCommand showOptionsCommand;
        private RelayCommand showRoomsCommand;
        private RelayCommand makeReservationCommand;
        private RelayCommand showSearchOptionsCommand;
        public ReservationMainViewModel()
        {
            // Capacity counts the second bed field twice, so values 1 and 2 give 1 + 2*2 = 5;
            // sorting is by room number text, so "10" comes before "9".
            SelectedRooms = db.Pokoje.Select(p => new RoomToReservationCalendar
            {
                Key = p.IdPokoj,
                Value = p.NumerPokoju,
                Capacity = p.StandardPokoju.IloscLuzek1 + p.StandardPokoju.IloscLuzek2 * 2
            }).OrderBy(p => p.Value).ToList();
            Messenger.Default.Register<OperacjaToMessage>(this, "WWR", (p) =>
            {
                ActualDate = p.DataRozpoczecia;
                // Shows twice the stay but never less than 20 days: a 7-day stay gives 14, raised
                // to 20, while a 15-day stay gives 30.
                TimePeroid = TimeSpan.FromDays((p.CzasTrwania * 2 > 20) ? p.CzasTrwania * 2 : 20);

                // Replaces the whole room list with the one carried by the message, which also
                // raises the change notification.
                SelectedRooms = p.ListaPokoi;
            });

        }

        public List<RoomToReservationCalendar> SelectedRooms
        {
            get
            {
                return selectedRooms;
            }

            set
            {
                if (selectedRooms == value)
                {
                    return;
                }

                RaisePropertyChanging(SelectedRoomsPropertyName);
                selectedRooms = value;
                RaisePropertyChanged(SelectedRoomsPropertyName);
            }
        }

        public DateTime ActualDate
        {
            get
            {
                return actualDate;
            }

            set
            {
                // Each setter returns early on an equal value, so bindings are not notified when
                // nothing changes.
                if (actualDate == value)
                {
                    return;
                }

                RaisePropertyChanging(ActualDatePropertyName);
                actualDate = value;
                RaisePropertyChanged(ActualDatePropertyName);
            }
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                if (name == value)
                {
                    return;
                }

                RaisePropertyChanging(NamePropertyName);
                name = value;
                RaisePropertyChanged(NamePropertyName);
            }
        }

        public TimeSpan TimePeroid
        {
            get
            {
                return timePeroid;
            }

            set
            {
                if (timePeroid == value)
                {
                    return;
                }

                RaisePropertyChanging(TimePeroidPropertyName);
                timePeroid = value;
                RaisePropertyChanged(TimePeroidPropertyName);
            }
        }

        /// <summary>
        /// Filled from outside through binding; this class only reads it when a booking is started.
        /// </summary>
        public TimePeroid Reservation
        {
            get
            {
                return reservation;
            }

            set
            {
                if (reservation == value)
                {
                    return;
                }

                RaisePropertyChanging(ReservationPropertyName);
                reservation = value;
                RaisePropertyChanged(ReservationPropertyName);
            }
        }


        public RelayCommand ShowOptionsCommand
        {
            get { return showOptionsCommand?? (showOptionsCommand= new RelayCommand(()=>
            {
                Messenger.Default.Send(typeof(View.ReservationView.ReservationOptionsView), "RM"); 
            })); }
        }
        public RelayCommand ShowRoomsCommand
        {
            get { return showRoomsCommand?? (showRoomsCommand= new RelayCommand(()=> {
                Messenger.Default.Send(typeof(View.ReservationView.ReservationRoomsView), "RM"); })); }
        }

        public RelayCommand MakeReservationCommand
        {
            get { return makeReservationCommand?? (makeReservationCommand= new RelayCommand(()=> {
                // Reservation may still be null here; it is copied to a static field because the
                // message sends only the view type.
                ReservationLocator.ActualRezervation = Reservation;
                Messenger.Default.Send(typeof(View.ReservationView.ReservationMakeReservationView), "RM"); })); }
        }

        public RelayCommand ShowSearchOptionsCommand
        {
            get { return showSearchOptionsCommand?? (showSearchOptionsCommand= new RelayCommand(()=> { Messenger.Default.Send(typeof(View.ReservationView.ReservationSearchView), "RM"); })); }
        }


    }
}
