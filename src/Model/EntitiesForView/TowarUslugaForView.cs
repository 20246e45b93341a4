/*
 * Display record for one good or service, with its category, type and unit carried as text rather
 * than as references.
 */
namespace ZarzadzanieHotelem.Model.EntitiesForView
{
    public class TowarUslugaForView
    {
        public int Id { get; set; }
        public string Kategoria { get; set; }
        public string Typ { get; set; }
        public string JednostkaMiary { get; set; }
        public string Nazwa { get; set; }
        public string Opis { get; set; }
        public string KPWiU { get; set; }
        public TowarUslugaForView() { }
    }
}
