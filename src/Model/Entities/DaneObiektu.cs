/*
 * Stored record of the hotel's own details, which Entity Framework maps to the DaneObiektu table
 * with one string column per property.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Windows.Input;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("DaneObiektu")]
    public class DaneObiektu
    {
        /// <summary>
        /// Marks Id as the primary key. Because it is an int key, Entity Framework by convention
        /// has the database generate its value.
        /// </summary>
        [Key]
        public int Id { get; set; }
        public string Nazwa { get; set; }
        public string Wojewodztwo { get; set; }
        public string Powiat { get; set; }
        public string Gmina { get; set; }
        public string KodPocztowy { get; set; }
        public string NumerMieszkaniaLokalu { get; set; }
        public string NIP { get; set; }
        public string KontoBankowe { get; set; }
        public string Telefon { get; set; }
        public string Mail { get; set; }
        public string Fax { get; set; }
        public string DaneWlasciciela { get; set; }
        public string Opis { get; set; }
        public DaneObiektu() { }
    }
}
