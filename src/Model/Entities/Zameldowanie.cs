using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("Zameldowania")]
    public class Zameldowanie
    {
        /// <summary>
        /// Id zameldowania
        /// </summary>
        [Key]
        public int IdZameldowanie { get; set; }

        /// <summary>
        /// Dostepnosc
        /// </summary>
        public bool Dostepnosc { get; set; }

        /// <summary>
        /// Id goscia hotelowego
        /// </summary>
        public int? IdGoscHotelowy { get; set; }

        /// <summary>
        /// Gosc hotelowy
        /// </summary>
        public virtual GoscHotelowy GoscHotelowy { get; set; }

        /// <summary>
        /// Id operacji hotelowej
        /// </summary>
        public int IdOperacjaHotelowa_Pokoj { get; set; }

        /// <summary>
        /// Operacjia hotelowa
        /// </summary>
        public virtual OperacjaHotelowa_Pokoj OperacjaHotelowa_Pokoj { get; set; }
    }
}
