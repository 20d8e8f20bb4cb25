using System;

using ObmeRix.Stage;
using BeldeRen;

namespace ObmeRix.Equipment
{
    /// <summary>
    /// One stage of a character's route: how far it has been played and how many elites it still
    /// spawns. The enums are saved as strings and rebuilt by OnLoadGameData.
    /// </summary>
    [Serializable]
    public class VStage
    {
        [NonSerialized]
        public StageNames StageName;
        public string StageNameString;

        [NonSerialized]
        public StageProgress Progress;
        public string ProgressString;

        public int EliteCount;

        /// <summary>
        /// For Newtonsoft.Json, which fills the fields from the save.
        /// </summary>
        public VStage()
        {
        }

        public VStage(StageAssetData stageData, int eliteCount)
        {
            StageName = stageData.Name;
            StageNameString = StageName.ToString();

            Progress = StageProgress.None;
            ProgressString = Progress.ToString();

            EliteCount = eliteCount;
        }

        public void OnLoadGameData()
        {
            TSEnumEx.ConvertTo(ref StageName, StageNameString);
            TSEnumEx.ConvertTo(ref Progress, ProgressString);
        }

        /// <summary>
        /// Progress only moves forward (None, Completed, Rewarded); setting the same or an
        /// earlier step is refused and returns false.
        /// </summary>
        public bool TrySetProgress(StageProgress progress)
        {
            if (progress <= Progress)
            {
                return false;
            }

            Progress = progress;
            ProgressString = progress.ToString();
            return true;
        }
    }
}
