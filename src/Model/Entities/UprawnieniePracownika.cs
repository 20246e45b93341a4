using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("UprawnieniaPracownika")]
    public class UprawnieniePracownika
    {
        /// <summary>
        /// Id uprawnienia pracownika
        /// </summary>
        [Key]
        public int IdUprawnieniePracownika { get; set; }

        /// <summary>
        /// Nazwa
        /// </summary>
        public string Nazwa { get; set; }

        /// <summary>
        /// Dostepnosc
        /// </summary>
        public bool Dostepnosc { get; set; }
    }
}
