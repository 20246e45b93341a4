using GalaSoft.MvvmLight;

namespace ZarzadzanieHotelem.ViewModel
{
    /// <summary>
    /// ViewModel z polami K,V,D,D2 gdzie IsSelected jest indykatorem zaznaczenia danego wpisu
    /// </summary>
    /// <typeparam name="K"></typeparam>
    /// <typeparam name="V"></typeparam>
    /// <typeparam name="D"></typeparam>
    /// <typeparam name="D2"></typeparam>
    class KeyValueSelectedViewModel<K, V, D, D2> : ObservableObject
    {
        public K Key { get; set; }
        public V Value { get; set; }
        public D AdditionalData { get; set; }
        public D2 AdditionalData2 { get; set; }

        public const string IsSelectedPropertyName = "IsSelected";

        bool isSelected = true;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                if (isSelected == value)
                {
                    return;
                }

                RaisePropertyChanging(IsSelectedPropertyName);
                isSelected = value;
                RaisePropertyChanged(IsSelectedPropertyName);
            }
        }
    }
}
