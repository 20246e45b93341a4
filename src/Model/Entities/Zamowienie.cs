using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("Zamowienia")]
    public class Zamowienie
    {
        /// <summary>
        /// Id zamowienia
        /// </summary>
        [Key]
        public int IdZamowienie { get; set; }

        /// <summary>
        /// Data zlozenia zamowienia
        /// </summary>
        public DateTime Data { get; set; }

        /// <summary>
        /// Wartosc zamowienia
        /// </summary>
        public decimal Wartosc { get; set; }

        /// <summary>
        /// Dostepnosc
        /// </summary>
        public bool Dostepnosc { get; set; }

        /// <summary>
        /// Id operacji hotelowej
        /// </summary>
        public int IdOperacjaHotelowa_Pokoj { get; set; }

        /// <summary>
        /// Operacja hotelowa
        /// </summary>
        public virtual OperacjaHotelowa_Pokoj OperacjaHotelowa_Pokoj { get; set; }
    }
}
