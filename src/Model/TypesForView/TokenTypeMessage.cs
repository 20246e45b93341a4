/*
 * Pairs an integer with a System.Type in one object with settable properties.
 */
using System;

namespace ZarzadzanieHotelem.Model.TypesForView
{
    class TokenTypeMessage
    {
        public int Tokem { get; set; }
        public Type ViewType { get; set; }
    }
}
