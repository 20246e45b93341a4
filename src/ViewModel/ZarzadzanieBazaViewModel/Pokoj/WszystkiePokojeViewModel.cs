/*
 * Lists the available hotel rooms and lets the user pick some for the reservation calendar. Rows
 * come from the database or from a list supplied by the caller. loadMainList refills MainList,
 * narrowed by SearchText when it is set. sendData turns the current selection into room entries
 * with a computed capacity. It stores them in ChoiceStorage.ObjectFromChoice and sends the
 * "ChoiceLayerMSGClose" message.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model.EntitiesForView;
using ZarzadzanieHotelem.Model.TypesForView;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.Pokoj;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Pokoj
{
    public class WszystkiePokojeViewModel : WindowToDisplayData<PokojForView>
    {
        /// <summary>
        /// The optional getData delegate decides where loadMainList takes its rows from. When it is
        /// given, the database query is skipped and the delegate's list is used instead.
        /// </summary>
        public WszystkiePokojeViewModel(string title, Func<List<PokojForView>> getData = null) : base(getData)
        {
            Title = title;
        }

        public RelayCommand AddCommand
        {
            get {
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

        protected override void loadMainList()
        {
            // No delegate means the rows come from db.Pokoje. Only rooms whose Dostepnosc is true
            // are included, and each is projected with the fields of its StandardPokoju.
            if (getData == null)
            {
                // A null or empty SearchText lists every available room without any text filter.
                if (String.IsNullOrEmpty(SearchText))
                {
                    var pokojView = from pokoj in db.Pokoje
                                    where pokoj.Dostepnosc == true
                                    select new PokojForView()
                                    {
                                        Id = pokoj.IdPokoj,
                                        NumerPokoju = pokoj.NumerPokoju,
                                        NumerTelefonu = pokoj.NumerTelefonu,
                                        Pietro = pokoj.Pietro,
                                        StandardNazwa = pokoj.StandardPokoju.Nazwa,
                                        Opis = pokoj.StandardPokoju.Opis,
                                        IloscDostawek = pokoj.StandardPokoju.IloscDostawek,
                                        IloscLuzek1 = pokoj.StandardPokoju.IloscLuzek1,
                                        IloscLuzek2 = pokoj.StandardPokoju.IloscLuzek2
                                    };
                    MainList = pokojView.ToList();
                }
                else
                {
                    // Both sides are upper-cased, so the match ignores case: "a1" finds room
                    // "A12". A room is kept when the text occurs in its number or in its
                    // standard's name.
                    var pokojView = from pokoj in db.Pokoje
                                    where (pokoj.Dostepnosc == true
                                    && (pokoj.NumerPokoju.ToUpper().Contains(SearchText.ToUpper()) || pokoj.StandardPokoju.Nazwa.ToUpper().Contains(SearchText.ToUpper())))
                                    select new PokojForView()
                                    {
                                        Id = pokoj.IdPokoj,
                                        NumerPokoju = pokoj.NumerPokoju,
                                        NumerTelefonu = pokoj.NumerTelefonu,
                                        Pietro = pokoj.Pietro,
                                        StandardNazwa = pokoj.StandardPokoju.Nazwa,
                                        Opis = pokoj.StandardPokoju.Opis,
                                        IloscDostawek = pokoj.StandardPokoju.IloscDostawek,
                                        IloscLuzek1 = pokoj.StandardPokoju.IloscLuzek1,
                                        IloscLuzek2 = pokoj.StandardPokoju.IloscLuzek2
                                    };
                    MainList = pokojView.ToList();
                }
            }
            else
            {
                // The delegate's list is taken as given, with no Dostepnosc filter. The same
                // case-insensitive match on room number or standard name is then applied in
                // memory.
                MainList = getData();
                if (!String.IsNullOrEmpty(SearchText))
                    MainList = MainList.Where(pokoj => pokoj.NumerPokoju.ToUpper().Contains(SearchText.ToUpper()) || pokoj.StandardNazwa.ToUpper().Contains(SearchText.ToUpper())).ToList();
            }
        }
        protected override void removeElements() { }
        protected override void add() { }
        protected override void modyfity() { }
        protected override void sendData()
        {
            var returnObject = new List<RoomToReservationCalendar>();
            // With an empty selection, an empty list is still stored and the close message is
            // still sent.
            if (SelectedCollection.Count > 0)
                foreach (var item in SelectedCollection)
                    returnObject.Add(new RoomToReservationCalendar { Capacity = (item.IloscLuzek1 + item.IloscLuzek2 * 2), Key = item.Id, Value = item.NumerPokoju });

            ChoiceStorage.ObjectFromChoice = returnObject;
            // The value 1 is sent under the token "ChoiceLayerMSGClose"; listeners registered for
            // that token receive it.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<int>(1, "ChoiceLayerMSGClose");
        }
    }
}
