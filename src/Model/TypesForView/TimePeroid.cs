/*
 * Describes a booked period of days for a room; the copy constructors keep the room details and
 * start date but set a new length.
 */
namespace ZarzadzanieHotelem.Model.TypesForView
{
    using System;

    public class TimePeroid
    {

        public TimePeroid()
        {    
        }

        public TimePeroid(TimePeroid clone, int days)
        {
            // Status is not copied; it stays 0 unless the three-argument constructor sets it.
            this.Days = days;
            this.StartDate = clone.StartDate;
            this.Id = clone.Id;
            this.Name = clone.Name;
            this.Capacity = clone.Capacity;
        }

        public TimePeroid(TimePeroid clone, int days,int status)
            : this(clone, days)
        {
            this.Status = status;
        }
        
        public System.DateTime StartDate { get; set; }

        public int Days { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        public int Capacity { get; set; }

        public int Status { get; set; }

        public System.DateTime EndDate
        {
            get
            {
                // The start counts as day one: starting on day 10 with Days 3 ends on day 12.
                return this.StartDate.AddDays(this.Days - 1);
            }
        }


    }
}
