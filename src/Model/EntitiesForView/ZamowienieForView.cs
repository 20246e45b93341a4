/*
 * Display record for one room order: its date, its decimal value and its room as text.
 */
using System;

namespace ZarzadzanieHotelem.Model.EntitiesForView
{
    public class ZamowienieForView
    {
        public int Id { get; set; }
        public DateTime Data { get; set; }
        public decimal Wartosc { get; set; }
        public string Pokoj { get; set; }
        public ZamowienieForView() { }
    }
}
