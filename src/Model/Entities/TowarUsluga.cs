using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("TowaryUslugi")]
    public class TowarUsluga
    {
        /// <summary>
        /// Id towaru usluga
        /// </summary>
        [Key]
        public int IdTowarUsluga { get; set; }

        /// <summary>
        /// PKWiU
        /// </summary>
        public string PKWiU { get; set; }

        /// <summary>
        /// Opis
        /// </summary>
        public string Opis { get; set; }

        /// <summary>
        /// Nazwa
        /// </summary>
        public string Nazwa { get; set; }

        /// <summary>
        /// Url do obrazka
        /// </summary>
        public string UrlObrazek { get; set; }

        /// <summary>
        /// Dostepnosc
        /// </summary>
        public bool Dostepnosc { get; set; }

        /// <summary>
        /// Id kategorii towaru lub uslugi
        /// </summary>
        public int IdKategoriaTowarUsluga { get; set; }

        /// <summary>
        /// Kategoria towaru lub uslugi
        /// </summary>
        public virtual KategoriaTowarUsluga KategoriaTowarUsluga { get; set; }

        /// <summary>
        /// Id typu towaru lub uslugi
        /// </summary>
        public int IdTypTowaruUslugi { get; set; }

        /// <summary>
        /// Typ towaru lub uslugi
        /// </summary>
        public virtual TypTowaruUslugi TypTowaruUslugi { get; set; }

        /// <summary>
        /// Id jednostki miary
        /// </summary>
        public int IdJednostkaMiary { get; set; }

        /// <summary>
        /// Jednostka miary
        /// </summary>
        public virtual JednostkaMiary JednostkaMiary { get; set; }
    }
}
