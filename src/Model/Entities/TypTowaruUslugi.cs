using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("TypyTowarowUslug")]
    public class TypTowaruUslugi
    {
        /// <summary>
        /// Id typu towaru lub uslugi
        /// </summary>
        [Key]
        public int IdTypTowaruUslugi { get; set; }

        /// <summary>
        /// Nazwa typu
        /// </summary>
        public string Nazwa { get; set; }

        /// <summary>
        /// Dostepnosc
        /// </summary>
        public bool Dostepnosc { get; set; }

        /// <summary>
        /// Metadane
        /// </summary>
        public string Metadane { get; set; }
    }
}
