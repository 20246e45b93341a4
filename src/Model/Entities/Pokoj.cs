/*
 * Maps the Pokoje table to room entities with text number and phone fields, an integer floor,
 * three boolean flags and a plan code, each tied to one StandardPokoju.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("Pokoje")]
    public class Pokoj
    {
        [Key]
        public int IdPokoj { get; set; }
        public string NumerPokoju { get; set; }
        public string NumerTelefonu { get; set; }		
        public int Pietro { get; set; }		
		public bool CzyBrudny { get; set; }
		public bool CzyZajety { get; set; }
		public bool Dostepnosc { get; set; }
		public string KodPlan { get; set; }		
		/// <summary>
		/// The key is non-nullable, so every room references a standard.
		/// </summary>
		public int IdStandardPokoju { get; set; }
		public virtual StandardPokoju StandardPokoju { get; set; }
    }
}
