/*
 * Interface for keyed data entries that return a key, parse, and handle loading.
 */
namespace ObmeRix.Data
{
    public interface IData<TKey>
    {
        TKey GetKey();
        void ParseData();
        void OnLoadData();
    }
}
