/*
 * Maps PozycjeCennikaPokoje rows, each giving a net price for one room standard within one
 * CennikPokoje, together with the StawkaVat linked to it.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("PozycjeCennikaPokoje")]
    public class PozycjaCennikaPokoje
    {
        [Key]
		public int IdPozycjaCennikaPokoje { get; set; }
		/// <summary>
		/// No gross value is stored here, only this net price and the StawkaVat link.
		/// </summary>
		public decimal CenaNetto { get; set; }
		public bool Dostepnosc { get; set; }		
		public int IdStandardPokoju { get; set; }		
		public virtual StandardPokoju StandardPokoju { get; set; }		
		public int IdCennikPokoje { get; set; }		
		public virtual CennikPokoje CennikPokoje { get; set; }		
		public int IdStawkaVat { get; set; }		
		public virtual StawkaVat StawkaVat { get; set; }
    }
}
