/*
 * Pairs notification text with a TypeOfMessage; both are plain get/set properties with no
 * validation.
 */
using System;

namespace ZarzadzanieHotelem.Model
{
    public class Message
    {
        private String _text;
        private TypeOfMessage _typeMessage;

        public String Text { get => _text; set => _text = value; }
        public TypeOfMessage TypeMessage { get => _typeMessage; set => _typeMessage = value; }
    }
}
