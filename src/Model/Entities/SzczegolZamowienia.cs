using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("SzczegolyZamowienia")]
    public class SzczegolZamowienia
    {
        /// <summary>
        /// Id szczegolu zamowienia
        /// </summary>
        [Key]
        public int IdSzczegolZamowienia { get; set; }

        /// <summary>
        /// Cena netto
        /// </summary>
        public decimal CenaNetto { get; set; }

        /// <summary>
        /// Ilosc
        /// </summary>
        public decimal Ilosc { get; set; }

        /// <summary>
        /// Dostepnosc
        /// </summary>
        public bool Dostepnosc { get; set; }

        /// <summary>
        /// Id jednostki miary
        /// </summary>
        public int IdJednostkaMiary { get; set; }

        /// <summary>
        /// Jednostka miary
        /// </summary>
        public virtual JednostkaMiary JednostkaMiary { get; set; }

        /// <summary>
        /// Id stawki Vat
        /// </summary>
        public int IdStawkaVat { get; set; }

        /// <summary>
        /// Stawka Vat
        /// </summary>
        public virtual StawkaVat StawkaVat { get; set; }

        /// <summary>
        /// Id towaru usluga
        /// </summary>
        public int IdTowarUsluga { get; set; }

        /// <summary>
        /// Towar usluga
        /// </summary>
        public virtual TowarUsluga TowarUsluga { get; set; }

        /// <summary>
        /// Id zamowienia
        /// </summary>
        public int IdZamowienie { get; set; }

        /// <summary>
        /// Zamowienie
        /// </summary>
        public virtual Zamowienie Zamowienie { get; set; }
    }
}
