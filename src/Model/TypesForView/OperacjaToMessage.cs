/*
 * Groups a start date, an integer duration and a list of rooms into one object with settable
 * properties.
 */
using System;
using System.Collections.Generic;

namespace ZarzadzanieHotelem.Model.TypesForView
{
    class OperacjaToMessage
    {
        public DateTime DataRozpoczecia { get; set; }
        public int CzasTrwania { get; set; }
        public List<RoomToReservationCalendar> ListaPokoi { get; set; }
    }
}
