using System;
using System.Collections.Generic;

using ObmeRix.Stage;
using BeldeRen;

namespace ObmeRix.Equipment
{
    /// <summary>
    /// One area of a character's stage route: its stages in play order and whether the player has
    /// been there. The enum is saved as its string and rebuilt by OnLoadGameData.
    /// </summary>
    [Serializable]
    public class VArea
    {
        [NonSerialized]
        public AreaNames AreaName;
        public string AreaNameString;

        /// <summary>
        /// StageNames strings in the order the route visits them.
        /// </summary>
        public List<string> StageNameStrings = new List<string>();

        public bool IsVisited;

        /// <summary>
        /// For Newtonsoft.Json, which fills the fields from the save.
        /// </summary>
        public VArea()
        {
        }

        public VArea(AreaNames areaName, List<StageAssetData> stageDatas)
        {
            AreaName = areaName;
            AreaNameString = areaName.ToString();

            if (stageDatas != null)
            {
                for (int i = 0; i < stageDatas.Count; i++)
                {
                    StageNameStrings.Add(stageDatas[i].Name.ToString());
                }
            }
        }

        public void OnLoadGameData()
        {
            TSEnumEx.ConvertTo(ref AreaName, AreaNameString);

            if (StageNameStrings == null)
            {
                StageNameStrings = new List<string>();
            }
        }

        /// <summary>
        /// None when index is outside the route.
        /// </summary>
        public StageNames FindAt(int index)
        {
            if (index < 0 || index >= StageNameStrings.Count)
            {
                return StageNames.None;
            }

            return ToStageName(StageNameStrings[index]);
        }

        public StageNames GetFirstStageName()
        {
            return FindAt(0);
        }

        public StageNames GetLastStageName()
        {
            return FindAt(StageNameStrings.Count - 1);
        }

        /// <summary>
        /// None when stageName is the last stage of the area or not in it.
        /// </summary>
        public StageNames GetNextStageName(StageNames stageName)
        {
            int index = StageNameStrings.IndexOf(stageName.ToString());
            if (index < 0)
            {
                return StageNames.None;
            }

            return FindAt(index + 1);
        }

        /// <summary>
        /// None when stageName is the first stage of the area or not in it.
        /// </summary>
        public StageNames GetPrevStageName(StageNames stageName)
        {
            int index = StageNameStrings.IndexOf(stageName.ToString());
            if (index <= 0)
            {
                return StageNames.None;
            }

            return FindAt(index - 1);
        }

        private static StageNames ToStageName(string stageNameString)
        {
            StageNames stageName = StageNames.None;
            TSEnumEx.ConvertTo(ref stageName, stageNameString);
            return stageName;
        }
    }
}
