/*
 * Lets the user move one calendar booking to a later status. The booking passed in supplies the
 * summary text and the current status. AcceptObjectCommand takes the new status id as text and
 * writes it, plus any matching date, to the stored hotel operation. It then updates the in-memory
 * booking and broadcasts it under the token "RRR".
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model.TypesForView;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.ViewModel.ReservationViewModel
{
    class ReservationChangeStanOfReservationViewModel : DatabaseViewModel
    {
        public const string NamePropertyName = "Name";
        private ReservationToDrawInCalendar reservation;
        private string info;
        private string name = "Zmiana statusu operacji";
        private RelayCommand<string> accectObjectCommand;
        public ReservationChangeStanOfReservationViewModel(ReservationToDrawInCalendar reservation)
        {
            this.reservation = reservation;
            // Built once here; the text is not rebuilt if the booking changes later.
            info = "Gość hotelowy "+reservation.GuestData+"\nData rozpoczęcia pobytu "+reservation.StartTime.ToShortDateString()+"\nCzas pobytu "+reservation.Days+" dni"; 
        }
        public string RezervationInformation
        {
            get { return info; }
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

        public RelayCommand<string> AcceptObjectCommand
        {
            // The parameter must be integer text, and the command is enabled only when that id is
            // above the current status: with status 2, "5" is allowed and "1" is not.
            get { return accectObjectCommand?? (accectObjectCommand = new RelayCommand<string>(AcceptObject,(string p)=> { return int.Parse(p)>reservation.Status; })); }
        }
        private void AcceptObject(string p)
        {
            OperacjaHotelowa op = db.OperacjeHotelowe.FirstOrDefault(o => o.IdOperacjaHotelowa == reservation.Id);
            if(op!=null)
            {
                int idS = Int32.Parse(p);
                op.IdStatusOperacjiHotelowej = idS;
                if(idS==2)//potwierdzona
                {
                    op.DataPotwierdzeniaRezerwacji = GeneralHelper.GetSimplyActualDate();
                }
                else if (idS == 5)//zapłacona
                {
                    op.DataUregulowaniaPlatnosci = GeneralHelper.GetSimplyActualDate();
                    // Stored before the "RM" message goes out, because that message carries only
                    // the view type and the operation id travels through this static field.
                    ReservationLocator.IdOperacjiDoRozliczenia = reservation.Id;
                    Messenger.Default.Send(typeof(View.ReservationView.ReservationRozliczenieView), "RM");
                }
                // Saves after the message above is sent, and only when the operation was found.
                db.SaveChanges();
            }
            // Runs even when no operation matched, so the calendar copy always takes the new
            // status.
            reservation.Status = Int32.Parse(p);
            Messenger.Default.Send(reservation, "RRR");
        }
    }
}
