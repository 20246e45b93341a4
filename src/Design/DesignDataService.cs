/*
 * Supplies design-time data: GetData calls its callback at once, on the caller's thread, with a
 * fixed DataItem and a null error.
 */
using System;

namespace ZarzadzanieHotelem.Design
{
    public class DesignDataService : ZarzadzanieHotelem.Model.IDataService
    {
        public void GetData(Action<Model.DataItem, Exception> callback)
        {
            // Use this to create design time data

            var item = new Model.DataItem("Welcome to MVVM Light [design]");
            callback(
                item,
                null);
        }
    }
}
