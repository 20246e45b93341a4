/*
 * Maps a named, dated entry to the "CennikiPokoje" table as a plain property bag. It holds a flag,
 * a required start date and an optional end date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("CennikiPokoje")]
    public class CennikPokoje
    {
        #region Fields
         
        #endregion

        #region Properties
        [Key] public int IdCennikPokoje { get; set; }
        public string Nazwa { get; set; }
        public bool Dostepnosc { get; set; }
        public DateTime DataRozpoczecia { get; set; }
        /// <summary>
        /// Nullable, so an entry can stay open-ended with no end date.
        /// </summary>
        public DateTime? DataZakonczenia { get; set; }
        #endregion

        #region Constructor
        #endregion

        #region Methods
        #endregion

        #region Events
        #endregion
    }
}
