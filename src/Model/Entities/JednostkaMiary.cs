/*
 * Maps a row with a name, a separate short form in Skrot and a bool flag to the "JednostkiMiary"
 * table; the class carries only data-annotation mapping and has no logic.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("JednostkiMiary")]
    public class JednostkaMiary
    {
        #region Fields
         
        #endregion

        #region Properties
        [Key] public int IdJednostkaMiary { get; set; }
        public string Nazwa { get; set; }
        public string Skrot { get; set; }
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
