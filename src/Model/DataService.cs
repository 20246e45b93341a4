using System;

namespace ZarzadzanieHotelem.Model
{
    /// <summary>
    /// Provides an implementation of the <see cref="IDataService" /> interface.
    /// </summary>
    public class DataService : IDataService
    {
        /// <summary>
        /// The method used to access model data.
        /// </summary>
        /// <param name="callback">The callback method which returns the data.</param>
        /// <remarks>
        /// In this sample, the model data is hard coded.
        /// </remarks>
        public void GetData(Action<DataItem, Exception> callback)
        {
            var item = new DataItem("Welcome to MVVM Light");
            callback(item, null);
        }
    }
}
