using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("StawkiVat")]
    public class StawkaVat
    {
        /// <summary>
        /// Id Stawki Vat
        /// </summary>
        [Key]
        public int IdStawkaVat { get; set; }

        /// <summary>
        /// Nazwa
        /// </summary>
        public string Nazwa { get; set; }

        /// <summary>
        /// Wartosc Vat
        /// </summary>
        public decimal Wartosc { get; set; }

        /// <summary>
        /// Opis
        /// </summary>
        public string Opis { get; set; }

        /// <summary>
        /// Dostepnosc
        /// </summary>
        public bool Dostepnosc { get; set; }
    }
}
