/*
 * Delivers a DataItem or an Exception through a callback, not a return.
 */
namespace ZarzadzanieHotelem.Model
{
    public interface IDataService
    {
        void GetData(System.Action<DataItem, System.Exception> callback);
    }
}
