/*
 * Holds what the calendar needs to draw one reservation and to list a room for choosing. A
 * reservation gathers its room ids one at a time through AddToListIdRoom, and it counts as empty
 * until at least one id has been added.
 */
namespace ZarzadzanieHotelem.Model.TypesForView
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Media;
    class ReservationToDrawInCalendar
    {
        public ReservationToDrawInCalendar()
        {
            // The list starts empty, so AddToListIdRoom and IsEmpty work on a new object without a
            // null check.
            ListIdRooms = new List<int>();
        }

        public string GuestData { get; set; }

        public DateTime StartTime { get; set; }

        public int Days { get; set; }

        public int Status { get; set; }

        public int Id { get; set; }

        public List<int> ListIdRooms { get; set; }

        public Visual DrawedReservation { get; set; }

        public void AddToListIdRoom(int idRoom)
        {
            ListIdRooms.Add(idRoom);
        }

        public bool IsEmpty()
        {
            return ListIdRooms.Count == 0 ? true : false;
        }


    }

    public class RoomToReservationCalendar
    {
        public int Key { get; set; }

        public string Value { get; set; }

        public int Capacity { get; set; }

    }
}
