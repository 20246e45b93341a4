/*
 * Looks up who occupies one room today and reports it in an information box. Each instance carries
 * the room's id, number, standard name, state and plan code for the hotel plan. EditCommand
 * queries the room's bookings whose stay covers the current date. It then lists the booker, the
 * end of the stay and every guest checked in under that booking, or reports that the room is free.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;

namespace ZarzadzanieHotelem.ViewModel.PlanHotelViewModel
{
    // klasa niezwiazana z mvvm POKRACZASTA BIBLIOTEKA
    public class PokojPlanViewModel
    {
        public const int PUSTY = 0;
        public const int NIE_DO_PODLICZENIA = 1;
        public const int DO_PODLICZENIA = 2;

        /// <summary>
        /// Created on first read and then reused, so every binding gets the same command instance.
        /// </summary>
        private RelayCommand editCommand;

        public RelayCommand EditCommand
        {
            get { return editCommand ?? (editCommand = new RelayCommand(Edit)); }
        }
        private void Edit()
        {
            using(HotelDbContext context = new HotelDbContext())
            {
                //poh - Operacja Hotelowa Pokoj
                //tee- Te( ) Elementy Tabeli (ZM)

                DateTime dataTerazniejsza = GeneralHelper.GetSimplyActualDate();

                // Start and end are both inclusive, so on the last day of a stay the room still
                // shows as occupied; if several bookings cover today, only the first one found is
                // reported.
                var rezerwacja = context.OperacjeHotelowe_Pokoje.Where(poh => poh.IdPokoj == Id &&
                                                                                poh.OperacjaHotelowa.DataRozpoczeciaPobytu <= dataTerazniejsza &&
                                                                                poh.OperacjaHotelowa.DataZakonczeniaPobytu >= dataTerazniejsza).FirstOrDefault();
                if(rezerwacja != null)
                {
                    // The loop below lazy-loads each guest, which is why it must stay inside the
                    // using block while the context is still open.
                    var teeZMeldowanie = context.Zameldowanie.Where(z => z.IdOperacjaHotelowa_Pokoj == rezerwacja.IdOperacjaHotelowa_Pokoj).ToList();
                    String message = "Rezerwacji dokonał: "+rezerwacja.OperacjaHotelowa.GoscHotelowy.Imie+" "+rezerwacja.OperacjaHotelowa.GoscHotelowy.Nazwisko+"\n";
                    // The filter above only matches rows with an end date, so Value has something
                    // to read here.
                    message+="Pobyt trwa do: "+ rezerwacja.OperacjaHotelowa.DataZakonczeniaPobytu.Value.ToShortDateString();
                    message+="\nW pokoju znajdują się: ";
                    foreach (var item in teeZMeldowanie)
                    {
                        message += "\n"+item.GoscHotelowy.Imie + " " + item.GoscHotelowy.Nazwisko;
                    }

                    MessageBoxZH.ShowMessageBox(message, TypeOfMessage.Information);
                }
                else
                {
                    MessageBoxZH.ShowMessageBox("Pokój jest aktualnie wolny", TypeOfMessage.Information);
                }
            }
        
        }
        public PokojPlanViewModel()
        {

        }
        private int id;
        /// <summary>
        /// Setters here raise no change notification, so these values should be filled in before
        /// the object is bound to the view.
        /// </summary>
        public int Id
        {
            get { return id; }
            set {id=value; }
        }
        private string numerPokoju;
        public string NumerPokoju
        {
            get { return numerPokoju; }
            set { numerPokoju=value; }
        }
        private string standardNazwa;
        public string StandardNazwa
        {
            get { return standardNazwa; }
            set { standardNazwa=value; }
        }
        private int stan;
        public int Stan
        {
            get { return stan; }
            set {stan=value; }
        }
        private string kodPlan;
        public string KodPlan
        {
            get { return kodPlan; }
            set { kodPlan=value; }
        }
    }
}
