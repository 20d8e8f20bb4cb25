using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// The save file: the profiles of the save slots and which one is being played. It is written
    /// with Newtonsoft.Json to GameData.json beside the program (Application.persistentDataPath).
    /// Creating, selecting and deleting a slot writes the file at once; progress inside a
    /// profile is written by GameApp.SaveGameData.
    /// </summary>
    [Serializable]
    public class GameData
    {
        public const int MAX_PROFILE_COUNT = 3;
        private const string SAVE_FILE_NAME = "GameData.json";

        /// <summary>
        /// -1 while no profile is selected.
        /// </summary>
        public int SelectedProfileIndex = -1;

        /// <summary>
        /// At most one profile per slot, in no particular order; look them up by SlotIndex.
        /// </summary>
        public List<VProfile> Profiles = new List<VProfile>();

        public static string SaveFilePath
        {
            get { return Path.Combine(Application.persistentDataPath, SAVE_FILE_NAME); }
        }

        #region Profile
        public VProfile FindProfile(int slotIndex)
        {
            return Profiles.Find(x => x.SlotIndex == slotIndex);
        }

        public VProfile GetSelectedProfile()
        {
            if (SelectedProfileIndex < 0)
            {
                return null;
            }

            return FindProfile(SelectedProfileIndex);
        }

        /// <summary>
        /// Starts a new game in the slot. A profile already in that slot is replaced.
        /// </summary>
        public VProfile CreateProfile(int slotIndex)
        {
            if (slotIndex < 0 || slotIndex >= MAX_PROFILE_COUNT)
            {
                Log.Error("[GameData] 프로필을 생성할 수 없는 슬롯입니다. {0}", slotIndex);
                return null;
            }

            VProfile oldProfile = FindProfile(slotIndex);
            if (oldProfile != null)
            {
                Profiles.Remove(oldProfile);
            }

            VProfile profile = VProfile.CreateDefault(slotIndex);
            Profiles.Add(profile);

            Save();
            return profile;
        }

        /// <summary>
        /// False when the slot is empty; the selection then stays as it was.
        /// </summary>
        public bool SelectProfile(int slotIndex)
        {
            if (FindProfile(slotIndex) == null)
            {
                Log.Warning("[GameData] 비어 있는 슬롯({0})의 프로필은 선택할 수 없습니다.", slotIndex);
                return false;
            }

            SelectedProfileIndex = slotIndex;
            Log.Info(LogTags.GameData, "[GameData] 프로필을 선택합니다. 슬롯: {0}", slotIndex);

            Save();
            return true;
        }

        /// <summary>
        /// Selects the profile in the lowest occupied slot; false when every slot is empty.
        /// </summary>
        public bool SelectFirstProfile()
        {
            for (int i = 0; i < MAX_PROFILE_COUNT; i++)
            {
                if (FindProfile(i) != null)
                {
                    return SelectProfile(i);
                }
            }

            return false;
        }

        /// <summary>
        /// Empties the slot. Deleting the selected profile leaves no profile selected.
        /// </summary>
        public void DeleteProfile(int slotIndex)
        {
            VProfile profile = FindProfile(slotIndex);
            if (profile == null)
            {
                return;
            }

            Profiles.Remove(profile);
            if (SelectedProfileIndex == slotIndex)
            {
                SelectedProfileIndex = -1;
            }

            Log.Info(LogTags.GameData, "[GameData] 프로필을 삭제합니다. 슬롯: {0}", slotIndex);
            Save();
        }

        /// <summary>
        /// Ends the run of the selected profile. Nothing happens without one.
        /// </summary>
        public void ClearIngameData()
        {
            GetSelectedProfile()?.ClearIngameData();
        }
        #endregion

        #region Save / Load
        public void Save()
        {
            string json = JsonConvert.SerializeObject(this, Formatting.Indented);
            File.WriteAllText(SaveFilePath, json);

            Log.Info(LogTags.GameData, "[GameData] 게임 데이터를 저장합니다. {0}", SaveFilePath);
        }

        /// <summary>
        /// Reads the save file, or starts empty when there is none. Lists and dictionaries are
        /// replaced by the saved ones rather than added to, so defaults made by constructors are
        /// not doubled.
        /// </summary>
        public static GameData Load()
        {
            string path = SaveFilePath;
            if (!File.Exists(path))
            {
                Log.Info(LogTags.GameData, "[GameData] 저장된 게임 데이터가 없습니다. {0}", path);
                return new GameData();
            }

            var settings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };
            GameData data = JsonConvert.DeserializeObject<GameData>(File.ReadAllText(path), settings);
            data.OnLoadGameData();
            Log.Info(LogTags.GameData, "[GameData] 게임 데이터를 불러옵니다. 프로필 수: {0}, 선택한 슬롯: {1}", data.Profiles.Count, data.SelectedProfileIndex);
            return data;
        }

        private void OnLoadGameData()
        {
            for (int i = 0; i < Profiles.Count; i++)
            {
                Profiles[i].OnLoadGameData();
            }

            if (FindProfile(SelectedProfileIndex) == null)
            {
                SelectedProfileIndex = -1;
            }
        }
        #endregion
    }
}
