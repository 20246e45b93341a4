using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("StatusyOperacjiHotelowej")]
    public class StatusOperacjiHotelowej
    {
        /// <summary>
        /// Id statusu operacji hotelowej
        /// </summary>
        [Key]
        public int IdStatusOperacjiHotelowej { get; set; }

        /// <summary>
        /// Nazwa statusu operacji hotelowej
        /// </summary>
        public string Nazwa { get; set; }

        /// <summary>
        /// Dostepnosc
        /// </summary>
        public bool Dostepnosc { get; set; }
    }
}
