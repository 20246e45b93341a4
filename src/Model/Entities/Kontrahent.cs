/*
 * Entity mapped to the Kontrahenci table, with one class for both persons and companies.
 * CzyFizyczna tells them apart: the tests fill Imie, Nazwisko and PESEL for a person and Nazwa,
 * REGON and NIP for a company. The identity document and birth date are optional, while the
 * address key is required.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("Kontrahenci")]
    public class Kontrahent
    {
        [Key]
        public int IdKontrahent { get; set; }
        public bool CzyFizyczna { get; set; }
        public string Imie { get; set; }
        public string Nazwisko { get; set; }
        public string Nazwa { get; set; }
        public string NIP { get; set; }
        public string PESEL { get; set; }
        public string REGON { get; set; }
        public string NumerKonta { get; set; }
        public string Telefon { get; set; }
        public string Email { get; set; }
        public DateTime? DataUrodzenia { get; set; }
        /// <summary>
        /// False marks a removed contractor: the tests find the row still stored but missing from
        /// the list.
        /// </summary>
        public bool Dostepnosc { get; set; }
        public int? IdDokumentTozsamosci { get; set; }
        public virtual DokumentTozsamosci DokumentTozsamosci { get; set; }
        public int IdAdres { get; set; }
        public virtual Adres Adres { get; set; }
    }
}
