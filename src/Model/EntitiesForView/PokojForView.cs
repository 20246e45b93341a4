/*
 * Flat room row for lists, with the standard given by name and plain integer counts for
 * IloscLuzek1, IloscLuzek2 and IloscDostawek.
 */
namespace ZarzadzanieHotelem.Model.EntitiesForView
{
    public class PokojForView
    {
        public int Id { get; set; }
        public string NumerPokoju { get; set; }
        public string NumerTelefonu { get; set; }
        public int Pietro { get; set; }
        public string StandardNazwa { get; set; }
        public string Opis { get; set; }
        public int IloscLuzek1 { get; set; }
        public int IloscLuzek2 { get; set; }
        public int IloscDostawek { get; set; }
        public PokojForView() { }
    }
}
