/*
 * Maps the OperacjeHotelowe_Pokoje join table, with each row pairing one OperacjaHotelowa with one
 * Pokoj so that an operation can hold many rooms.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("OperacjeHotelowe_Pokoje")]
    public class OperacjaHotelowa_Pokoj
    {
        [Key]
		public int IdOperacjaHotelowa_Pokoj { get; set; }
        public bool Dostepnosc { get; set; }
		public int IdPokoj { get; set; }
        public virtual Pokoj Pokoj { get; set; }
		/// <summary>
		/// Both keys are non-nullable, so each row needs a room and an operation.
		/// </summary>
		public int IdOperacjaHotelowa { get; set; }
        public virtual OperacjaHotelowa OperacjaHotelowa { get; set; }        
    }
}
