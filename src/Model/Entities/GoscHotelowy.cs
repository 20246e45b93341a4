/*
 * Stored guest record in the GoscieHotelowi table, linked to one identity document by a stored id
 * and a navigation property.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Windows;
using System.Windows.Controls;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("GoscieHotelowi")]
    public class GoscHotelowy
    {
        /// <summary>
        /// This attribute is required because the name does not follow Entity Framework's key
        /// naming convention.
        /// </summary>
        [Key]
        public int IdGoscHotelowy { get; set; }
        public string Imie { get; set; }
        public string Nazwisko { get; set; }
        public string NumerDokumentu { get; set; }
        public string Email { get; set; }
        public string Telefon { get; set; }
        public bool Dostepnosc { get; set; }
        public int IdDokumentTozsamosci { get; set; }
        /// <summary>
        /// Virtual, so Entity Framework can load it lazily on first access.
        /// </summary>
        public virtual DokumentTozsamosci DokumentTozsamosci { get; set; }
        public GoscHotelowy() { }
    }
}
