/*
 * Bundles an integer key, text and decimal amount into one item, stored through unchecked get/set
 * properties.
 */
namespace ZarzadzanieHotelem.Model.TypesForView
{
    public class KeyAndValue
    {
        private int _key;
        private string _value;
        private decimal _additionalValue;

        public int Key { get => _key; set => _key = value; }
        public string Value { get => _value; set => _value = value; }
        /// <summary>
        /// Stays zero unless assigned, as Key does.
        /// </summary>
        public decimal AdditionalValue { get => _additionalValue; set => _additionalValue = value; }
    }
}
