/*
 * Maps the StandardyPokoi table to room standard entities holding a name, a description, three
 * integer counts and a flag, and Pokoj and PozycjaCennikaPokoje rows point to it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("StandardyPokoi")]
    public class StandardPokoju
    {
        [Key]     		
		public int IdStandardPokoju { get; set; }
        public string Nazwa { get; set; }
        public string Opis { get; set; }
		public int IloscDostawek { get; set; }
		public int IloscLuzek1 { get; set; }
		public int IloscLuzek2 { get; set; }
		public bool Dostepnosc { get; set; }
    }
}
