/*
 * Maps an address record to the "Adresy" table through data-annotation attributes. It holds only
 * text fields, a flag and an optional link to a Wojewodztwo row, and has no behaviour of its own.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("Adresy")]
    public class Adres
    {
        #region Fields
         
        #endregion

        #region Properties
        [Key] public int IdAdres { get; set; }
        public string Miejscowosc { get; set; }
        public string NumerDomu { get; set; }
        public string NumerLokalu { get; set; }
        public string Ulica { get; set; }
        public string Gmina { get; set; }
        public string KodPocztowy { get; set; }
        public string Kraj { get; set; }
        public string Dodatkowe { get; set; }
        public bool Dostepnosc { get; set; }
        /// <summary>
        /// Nullable, so an address can be saved with no Wojewodztwo value set.
        /// </summary>
        public int? IdWojewodztwo { get; set; }

        #region Virtual
        /// <summary>
        /// Virtual, so a mapper can override it to load the related row when it is first accessed.
        /// </summary>
        public virtual Wojewodztwo Wojewodztwo { get; set; }
        #endregion

        #endregion

        #region Constructor
        #endregion

        #region Methods
        #endregion

        #region Events
        #endregion
    }
}
