/*
 * Builds the floor plan for one floor as a dictionary keyed by each room's plan code. Only rooms
 * on that floor marked available are included. Each room becomes a PokojPlanViewModel whose state
 * is empty when no hotel operation covers today's date, and otherwise occupied, with every fifth
 * occupied room flagged for settlement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model;

namespace ZarzadzanieHotelem.ViewModel.PlanHotelViewModel
{
    public class HotelPlanViewModel : Dictionary<String, PokojPlanViewModel>
    {
        HotelDbContext db;
        int pietro;

        public HotelPlanViewModel(int pietro)
        {
            db = new HotelDbContext();
            this.pietro = pietro;

            IQueryable<Pokoj> pokojeNaPietrze = db.Pokoje
                .Where(pokoj => pokoj.Pietro == pietro && pokoj.Dostepnosc);

            int kolejnosc = 0;

            foreach (Pokoj pokoj in pokojeNaPietrze.ToList())
            {
                DateTime dataTerazniejsza = GeneralHelper.GetSimplyActualDate();

                // Both date ends are inclusive, so a stay that starts or ends today counts as
                // occupied.
                bool jestZajety = db.OperacjeHotelowe_Pokoje.
                    Where(poh => poh.IdPokoj == pokoj.IdPokoj
                        &&  poh.Pokoj.Dostepnosc
                        &&  poh.OperacjaHotelowa.DataRozpoczeciaPobytu <= dataTerazniejsza
                        &&  poh.OperacjaHotelowa.DataZakonczeniaPobytu >= dataTerazniejsza).Any();

                PokojPlanViewModel pvm = new PokojPlanViewModel();
                pvm.Id = pokoj.IdPokoj;
                pvm.NumerPokoju = pokoj.NumerPokoju;
                pvm.StandardNazwa = pokoj.StandardPokoju.Nazwa;
                pvm.KodPlan = pokoj.KodPlan;
                if(jestZajety)
                {
                    // The counter advances only for occupied rooms, in query order. The 1st, 6th
                    // and 11th occupied rooms (counter 0, 5 and 10) get DO_PODLICZENIA, and the
                    // rest get NIE_DO_PODLICZENIA.
                    if ( kolejnosc++ % 5 == 0)
                        pvm.Stan = PokojPlanViewModel.DO_PODLICZENIA;
                    else
                        pvm.Stan = PokojPlanViewModel.NIE_DO_PODLICZENIA;
                }
                else
                {
                    pvm.Stan = PokojPlanViewModel.PUSTY;
                }

                

                // Dictionary.Add throws ArgumentException if two rooms on the floor share a plan
                // code, and it also throws for a null KodPlan.
                this.Add(pvm.KodPlan, pvm);
            }
            db.Dispose();
        }
    }
}
