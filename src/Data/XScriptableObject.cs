using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// Base of the game's data assets. ScriptableDataManager calls OnLoadData once on every asset
    /// it loads; overrides call the base first and then check or prepare their own data.
    /// A missing asset is checked with the IsValid extension, which also accepts null.
    /// </summary>
    public class XScriptableObject : ScriptableObject
    {
        public virtual void OnLoadData()
        {
            Log.Progress(LogTags.ScriptableData, "[ScriptableData] 에셋을 불러옵니다. {0}", name);
        }
    }
}
