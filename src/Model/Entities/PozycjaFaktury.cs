/*
 * Maps PozycjaFaktury rows, each an invoice line with a name, net price, decimal quantity, PKWIU
 * code, VAT rate and unit of measure, belonging to one Faktura.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("PozycjaFaktury")]
    public class PozycjaFaktury
    {
        [Key]  	    
       public int IdPozycjaFaktury { get; set; }	
       public string Nazwa { get; set; }
       public decimal CenaNetto { get; set; }	
       /// <summary>
       /// The quantity is a decimal rather than an int, so fractional amounts such as 1.5 can be
       /// stored.
       /// </summary>
       public decimal Ilosc { get; set; }
       public string PKWIU { get; set; }
       public int IdStawkaVat { get; set; }
       public virtual StawkaVat StawkaVat { get; set; }
       public int IdJednostkaMiary { get; set; }
       public virtual JednostkaMiary JednostkaMiary { get; set; }
       public int IdFaktura { get; set; }
       public virtual Faktura Faktura { get; set; }
       public bool Dostepnosc { get; set; }
    }
}
