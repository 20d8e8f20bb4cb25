/*
 * Holds one relic instance: static id, enum name, unique SID, slot position and rolled stat
 * options. The enum Name is not serialized; OnLoadGameData rebuilds it from NameString. Setup
 * builds a new relic by deriving TID from the name, filling options, clearing the slot to -1 and
 * drawing an SID from the selected profile.
 */
using System;
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;
using ObmeRix.Data.Game;

namespace ObmeRix.Data
{
    /// <summary>
    /// 유물
    /// </summary>
    [Serializable]
    public class VRelic
    {
        public int TID;

        /// <summary>
        /// Rebuilt from NameString on every load, since it is excluded from serialization.
        /// </summary>
        [NonSerialized]
        public RelicNames Name; // 유물 이름

        public string NameString; // 유물 이름

        public int SID;

        /// <summary>
        /// Stays -1 while unequipped; SetSlotIndex only accepts a new value then.
        /// </summary>
        public int SlotIndex; // 유물의 슬롯 인덱스

        public VItemOptions StatOptions = new VItemOptions();
        public int StackCount;

        /// <summary>
        /// 유물 정보를 불러올 때 실행
        /// </summary>
        public void OnLoadGameData()
        {
            // 유물 이름
            TSEnumEx.ConvertTo(ref Name, NameString, false);

            // STAT
            StatOptions.OnLoadGameData();
        }

        /// <summary>
        /// Index must be below GetOptionCount.
        /// </summary>
        public ItemOption FindOption(int index)
        {
            return StatOptions.Stats[index];
        }

        public List<ItemOption> GetOptions()
        {
            return StatOptions.Stats;
        }

        public int GetOptionCount()
        {
            return StatOptions.Stats.Count;
        }

        /// <summary>
        /// 설정
        /// </summary>
        /// <param name="relicName">유물 이름</param>
        public void Setup(RelicNames relicName)
        {
            TID = relicName.ToInt();

            Name = relicName;
            NameString = relicName.ToString();

            // Options are filled before the SID is drawn; both are logged together.
            StatOptions.SetRelicOption(this);

            ResetSlotIndex();
            Generate(); // 정보 생성

            Log.Info(LogTags.Relic,
                "[GameData] 새로운 유물 정보를 생성합니다. "
                + Name.ToLogString() + "(SID:" + SID.ToSelectString() + "), "
                + "능력치:(" + StatOptions.GetContentString() + ")");
        }

        /// <summary>
        /// 유물 능력치 옵션 정보 복사
        /// </summary>
        public void CopyStatOptionData(VRelic relicinfo)
        {
            // Each option is cloned, so edits to this relic's options do not reach the source
            // relic.
            StatOptions.Stats.Clear();
            for (int i = 0; i < relicinfo.StatOptions.Stats.Count; ++i)
            {
                ItemOption option = relicinfo.StatOptions.Stats[i].Clone();
                StatOptions.Stats.Add(option);
            }
        }

        /// <summary>
        /// 유물 정보 생성
        /// </summary>
        private void Generate()
        {
            // An SID is drawn from the profile only when TID is non-zero; otherwise SID keeps its
            // previous value.
            if (TID != 0)
            {
                VProfile profile = GameApp.GetSelectedProfile();
                SID = profile.GenerateItemSID();
            }
            else
            {
                Log.Error("설정되지 않은 유물의 SID를 할당할 수 없습니다.");
            }
        }

        /// <summary>
        /// 유물의 슬롯 인덱스 설정
        /// </summary>
        public void SetSlotIndex(int slotIndex)
        {
            // Refuses to overwrite an existing index; call ResetSlotIndex before moving a relic.
            if (SlotIndex < 0)
            {
                SlotIndex = slotIndex;
                Log.Info(LogTags.Relic, "[GameData] 유물(" + Name.ToLogString() + ")의 슬롯 인덱스(" + SlotIndex.ToSelectString() + ")를 설정합니다.");
            }
            else
            {
                Log.Warning(LogTags.Relic, "[GameData] 유물(" + Name.ToLogString() + ")의 슬롯 인덱스(" + SlotIndex.ToSelectString()
                    + ")가 이미 설정되어있습니다. new: " + slotIndex.ToErrorString());
            }
        }

        /// <summary>
        /// 유물의 슬롯 인덱스 초기화
        /// </summary>
        public void ResetSlotIndex()
        {
            SlotIndex = -1;
            Log.Info(LogTags.Relic, "[GameData] 유물(" + Name.ToLogString() + ")의 슬롯 인덱스(" + SlotIndex.ToSelectString() + ")를 초기화합니다.");
        }
    }
}
