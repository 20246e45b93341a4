/*
 * Entity mapped to the Pracownicy table. Unlike a contractor, an employee must have a birth date,
 * an identity document and an UprawnieniePracownika, because all three keys are non-nullable, and
 * stores its own NumerDokumentu.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("Pracownicy")]
    public class Pracownik
    {
        [Key]
        public int IdPracownik { get; set; }
        public string Imie { get; set; }
        public string Nazwisko { get; set; }
        public string NIP { get; set; }
        public string PESEL { get; set; }
        public string NumerDokumentu { get; set; }
        public string Telefon { get; set; }
        public string Email { get; set; }
        public DateTime DataUrodzenia { get; set; }
        /// <summary>
        /// Removal flag; as with the other entities, removed rows are kept with this set to false.
        /// </summary>
        public bool Dostepnosc { get; set; }
        public int IdDokumentTozsamosci { get; set; }
        public virtual DokumentTozsamosci DokumentTozsamosci { get; set; }
        public int IdUprawnieniePracownika { get; set; }
        public virtual UprawnieniePracownika UprawnieniePracownika { get; set; }
        public int IdAdres { get; set; }
        public virtual Adres Adres { get; set; }
    }
}
