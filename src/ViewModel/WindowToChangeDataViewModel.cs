/*
 * Base view model for forms that edit one item of type T. WPF validation calls the IDataErrorInfo
 * indexer, which forwards each property name to the subclass's getError. SaveCommand finds by
 * reflection the public fields whose names end in "PropertyName", validates the property each
 * field names, and calls the subclass's save only when none reports an error. A property with no
 * such field is not checked before saving.
 */
using System;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model;
using System.Reflection;

namespace ZarzadzanieHotelem.ViewModel
{
    /// <summary>
    /// Zapewnia przygotowanie bazowego okna do zmiany danych
    /// </summary>
    /// <typeparam name="T">Typ wyświetlonych w oknie danych</typeparam>
    public abstract class WindowToChangeDataViewModel<T> : SmallWindowBaseViewModel,System.ComponentModel.IDataErrorInfo where T : class
    {
        protected T item;
        protected bool isModifityVersion;

        #region IDataErrorInfo Members

        //Metoda jest wymagana w celu zaimplementowania interfejsu IDataErrorInfo ale nie jest potrzebna, nic by nie zwracała
        public string Error
        {
            // Null means no object-level error; all validation goes through the per-property
            // indexer.
            get { return null; }
        }

        public string this[string columnName]
        {
            get
            {
                return getError(columnName); ;
            }
        }

        #endregion

        protected abstract void save();
        protected abstract string getError(string propertyName); 


        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(() =>
                    {
                        bool areErrors = false;
                        // GetFields() returns public instance and static fields, consts included,
                        // but not base-class statics, which need FlattenHierarchy, so only
                        // constants declared on the concrete type are found.
                        FieldInfo[] fields = this.GetType().GetFields();
                        foreach (FieldInfo field in fields)
                        {
                            if (field.Name.EndsWith("PropertyName"))
                            {
                                // A field NamePropertyName = "Name" makes this call
                                // getError("Name"); the first non-empty message stops the loop and
                                // blocks saving.
                                if (!String.IsNullOrEmpty(this[field.GetValue(this).ToString()]))
                                {
                                    areErrors = true;
                                    break;
                                }
                            }
                        }

                        // A blocked save shows an information message instead of calling save.
                        if (!areErrors)
                        {
                            save();
                        }
                        else
                            MessageBoxZH.ShowMessageBox("Nie można zapisać formularza zawiarającego błędy",
                                TypeOfMessage.Information);
                    }));
            }
        }

        private RelayCommand _validateCommand;
        public RelayCommand ValidateCommand
        {
            get
            {
                return _validateCommand ?? (_validateCommand = new RelayCommand(() =>
                    {
                    }));
            }
        }
    }
}
