/*
 * Maps a database table of records that each carry a name and an availability flag, and exposes
 * the linked Adres records as a virtual navigation collection.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace ZarzadzanieHotelem.Model.Entities
{
    /// <summary>
    /// The explicit table name replaces the default name derived from the class.
    /// </summary>
    [Table("Wojewodztwa")]
    public class Wojewodztwo
    {
        /// <summary>
        /// Id wojewodztwo
        /// </summary>
        [Key]
        public int IdWojewodztwo { get; set; }

        /// <summary>
        /// Nazwa
        /// </summary>
        public string Nazwa { get; set; }

        /// <summary>
        /// Dostepnosc
        /// </summary>
        public bool Dostepnosc { get; set; }

        /// <summary>
        /// Adresy
        /// </summary>
        public virtual ICollection<Adres> Adresy { get; set; }
    }
}
