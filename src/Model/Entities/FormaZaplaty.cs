/*
 * Maps a named row, keyed by an integer and carrying a bool flag, to the "FormyZaplaty" table;
 * Faktura refers to it through IdFormaZaplaty and a navigation property.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("FormyZaplaty")]
    public class FormaZaplaty
    {
        #region Fields
         
        #endregion

        #region Properties
        [Key] public int IdFormaZaplaty { get; set; }
        public string Nazwa { get; set; }
        public bool Dostepnosc { get; set; }
        #endregion

        #region Constructor
        #endregion

        #region Methods
        #endregion

        #region Events
        #endregion
    }
}
