/*
 * Passes one object between callers through static state, readable once for each time it is set.
 */
using System;

namespace ZarzadzanieHotelem.Model
{
    class ChoiceStorage
    {
        static Object objectFromChoice = null;

        /// <summary>
        /// Reading throws on null, otherwise returns the value and clears it, so each set allows
        /// exactly one read.
        /// </summary>
        public static Object ObjectFromChoice { get { if (ChoiceStorage.objectFromChoice == null) throw new Exception("Obiekt z wyboru użytkownika nie może mieć wartości null"); 
                Object tempObject = ChoiceStorage.objectFromChoice; ChoiceStorage.objectFromChoice = null; return tempObject; } set { ChoiceStorage.objectFromChoice = value; } }
    }
}
