/*
 * Maps a named row, with an integer key and a bool flag, to the "KategorieTowaryUslugi" table;
 * like the other entities here, its regions are empty and it has no behaviour.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZarzadzanieHotelem.Model.Entities
{
    [Table("KategorieTowaryUslugi")]
    public class KategoriaTowarUsluga
    {
        #region Fields
         
        #endregion

        #region Properties
        [Key] public int IdKategoriaTowarUsluga { get; set; }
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
