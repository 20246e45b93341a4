/*
 * Maps each row of the OperacjeHotelowa table to an Entity Framework entity holding a payment
 * flag, a decimal amount, five optional dates and a day count. It links to one required status and
 * to an optional guest, contractor, employee and invoice through foreign key properties. It
 * reaches rooms through OperacjaHotelowa_Pokoj join rows rather than directly.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("OperacjeHotelowa")]
    public class OperacjaHotelowa
    {
        [Key]
		public int IdOperacjaHotelowa { get; set; }	
		public bool CzyUregulowanoPlatnosc { get; set; }	
		public decimal Wycena { get; set; }	
        public DateTime? DataRozpoczeciaPobytu { get; set; }
        public DateTime? DataZakonczeniaPobytu { get; set; }
        public DateTime? DataRezerwacji { get; set; }
		public DateTime? DataPotwierdzeniaRezerwacji { get; set; }
        public DateTime? DataUregulowaniaPlatnosci { get; set; }
        public int IloscDni { get; set; }
		public bool Dostepnosc { get; set; }
        /// <summary>
        /// The key is non-nullable, so every row must reference a status, while the int? keys below
        /// make those links optional.
        /// </summary>
        public int IdStatusOperacjiHotelowej { get; set; }
        public virtual StatusOperacjiHotelowej StatusOperacjiHotelowej { get; set; }
        public int? IdGoscHotelowy { get; set; }
        public virtual GoscHotelowy GoscHotelowy { get; set; }
        public int? IdKontrahent { get; set; }
		public virtual Kontrahent Kontrahent { get; set; }		
		public int? IdPracownik { get; set; }
		public virtual Pracownik Pracownik { get; set; }		
		public int? IdFaktura { get; set; }
		public virtual Faktura Faktura { get; set; }
      
        public virtual ICollection<OperacjaHotelowa_Pokoj> OperacjaHotelowa_Pokoj { get; set; }
    }
}
