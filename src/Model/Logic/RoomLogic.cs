/*
 * Lists the rooms that are free for the reservation currently held in
 * ReservationLocator.ActualRezervation. It finds the rooms linked to operations that overlap that
 * stay, subtracts them from all rooms, and projects the rest into PokojForView sorted by
 * NumerPokoju. It then drops rooms whose ids are in the static ListaIdPokojowJuzZaznaczonych. That
 * list must be assigned before the call, or an exception is thrown.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model.EntitiesForView;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.Model.Logic
{
    class RoomLogic
    {
        //do edycji pokoi, musze pamietac te wartosci !!
        public static List<int> ListaIdPokojowJuzZaznaczonych;


        /// <summary>
        ///  wyszukiwanie pokoi ktorych nie ma w bazie danych pomiedzy dwoma datami
        ///  wynajac moze tylko takie, ktorych nie ma z danym przezialę czasu,
        /// jest kilka warunkow, jakie musi spelniac prztzial czasu
        ///     
        ///     1. poczatek zawiera wlasser przedzial   
        ///     2. koniec
        ///     3. zawiera   
        /// </summary>
        public List<PokojForView> getFreeRoomsInDatePeroid()
        {
            if (RoomLogic.ListaIdPokojowJuzZaznaczonych == null)
                throw new Exception("Lista pokojow dotychczas wybranych przez użytkownika nie powinna miec wartości null");

            // The stay runs from StartDate to StartDate plus Days. Days 3 from the 10th gives the
            // 10th to the 13th.
            var dateFrom = ReservationLocator.ActualRezervation.StartDate;
            var dateTo = ReservationLocator.ActualRezervation.StartDate.AddDays(ReservationLocator.ActualRezervation.Days);
            
            using (HotelDbContext db = new HotelDbContext())
            {                                          
                //pobranie pokojow zajetych w danym przedziale czasu
                var pokojeZajete = (from po in db.OperacjeHotelowe_Pokoje
                                      where (
                                              //poczatek zawiera wlasser przedzial                
                                              (po.OperacjaHotelowa.DataRozpoczeciaPobytu <= dateTo && po.OperacjaHotelowa.DataRozpoczeciaPobytu >=dateFrom) || 
                                              //koniec
                                              (po.OperacjaHotelowa.DataZakonczeniaPobytu <=dateTo && po.OperacjaHotelowa.DataZakonczeniaPobytu >=dateFrom ) ||
                                              //zawiera                    
                                              (po.OperacjaHotelowa.DataRozpoczeciaPobytu <= dateFrom && po.OperacjaHotelowa.DataZakonczeniaPobytu >= dateTo)) && po.Dostepnosc                                               
                                        select po.Pokoj).AsEnumerable();


                var  wszystkiePokoje= (from pokoj in db.Pokoje select pokoj).ToList();

                // Except compares Pokoj objects by default equality. It therefore relies on the
                // context returning the same tracked instance for a room that appears in both
                // queries.
                var pokojeWolne = wszystkiePokoje.Except(pokojeZajete);

                // ToList materializes the projection while the context is still open, so the
                // returned list does not depend on the disposed context.
                var listaFinal = pokojeWolne.Select(pokoj => new PokojForView() {                                     
                                                        Id = pokoj.IdPokoj,                                                         
                                                        NumerPokoju = pokoj.NumerPokoju, 
                                                        NumerTelefonu=pokoj.NumerTelefonu,
                                                        Pietro=pokoj.Pietro,
                                                        StandardNazwa=pokoj.StandardPokoju.Nazwa,
                                                        Opis=pokoj.StandardPokoju.Opis,
                                                        IloscDostawek=pokoj.StandardPokoju.IloscDostawek,
                                                        IloscLuzek1=pokoj.StandardPokoju.IloscLuzek1,
                                                        IloscLuzek2=pokoj.StandardPokoju.IloscLuzek2
                                                        }).OrderBy(pokoj => pokoj.NumerPokoju).ToList();

                // Ids that are not among the free rooms are ignored, and each id removes at most
                // one entry.
                foreach (var pokojId in RoomLogic.ListaIdPokojowJuzZaznaczonych)
                {
                    var pokojDoUsuniecia = listaFinal.FirstOrDefault(pokoj => pokoj.Id == pokojId);
                    if (pokojDoUsuniecia != null)
                    {
                        listaFinal.Remove(pokojDoUsuniecia);
                    }
                }              

                return listaFinal;
            }
        }    
    }
}
