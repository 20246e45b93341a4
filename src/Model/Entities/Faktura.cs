/*
 * Maps a numbered, dated record with a decimal total to the "Faktury" table. It links each row to
 * Pracownik, Kontrahent and FormaZaplaty rows through pairs of an id and a navigation property.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("Faktury")]
    public class Faktura
    {
        #region Fields
         
        #endregion

        #region Properties
        [Key] public int IdFaktura { get; set; }
        public string NumerFaktury { get; set; }
        public DateTime DataWystawienia { get; set; }
        /// <summary>
        /// Held as decimal, so totals keep exact base-ten digits with no binary rounding.
        /// </summary>
        public decimal KwotaRazem { get; set; }
        public bool Dostepnosc { get; set; }

        #region Virtual
        /// <summary>
        /// These ids are non-nullable ints, so every row carries a value for all three links, and
        /// any link left unset defaults to 0.
        /// </summary>
        public int IdPracownik { get; set; }
        public virtual Pracownik Pracownik { get; set; }
        public int IdKontrahent { get; set; }
        public virtual Kontrahent Kontrahent { get; set; }
        public int IdFormaZaplaty { get; set; }
        public virtual FormaZaplaty FormaZaplaty { get; set; }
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
