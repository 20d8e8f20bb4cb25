/*
 * Keeps a serializable record of a profile's run: active buffs, passive trigger counts, one-time
 * passives, monster kill counts, items up for sale, challenge and death counters, and the start,
 * save and best clear times. Passives and monsters are stored under their enum's ToString name, so
 * every lookup converts the same way before it touches the dictionaries or lists. Play time and
 * speedrun time are both measured from GameStartTime, so RegisterGameStartTime must run before a
 * save or a clear is timed. ClearIngameData wipes only per-run state and leaves kill counts,
 * counters and times in place. OnLoadGameData lets each restored buff rebuild itself after
 * loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public class VStatistics
    {
        /// <summary>
        /// Buffs are matched by Name, and RegisterBuff keeps at most one entry per name.
        /// </summary>
        public List<VBuff> ActiveBuffs = new List<VBuff>(); // 활성화된 포션, 버프 목록
        /// <summary>
        /// Keyed by the passive's enum name; a missing key counts as zero triggers.
        /// </summary>
        public Dictionary<string, int> PassiveTriggerCounts = new Dictionary<string, int>(); // 패시브 스킬의 발동 횟수
        public List<string> OneTimePassives = new List<string>(); // 1회 한정 패시브 스킬 목록
        public Dictionary<string, int> KilledMonsters = new Dictionary<string, int>(); // 처치한 몬스터 목록
        /// <summary>
        /// Entries are told apart by their SellIndex, not by their position in the list.
        /// </summary>
        public List<VItem> ItemsForSale = new List<VItem>(); // 판매용 아이템 목록

        public int ChallengeCount; // 도전 횟수
        public int DeathCount; // 죽음 횟수

        /// <summary>
        /// TimeSpan.Zero means no clear has been recorded yet, so the first clear always replaces
        /// it.
        /// </summary>
        public TimeSpan SpeedrunClearTime = TimeSpan.Zero; // 스피드런으로 게임을 클리어하는데 걸린 시간 (TotalPlayTime보다 작아야 함)
        public DateTime GameStartTime;  // 게임을 시작한 시간
        public DateTime LastSaveTime;  // 마지막으로 저장한 시간

        //================================================================================
        // 도전 횟수
        //--------------------------------------------------------------------------------
        public void AddChallengeCount()
        {
            ChallengeCount += 1;
            Log.Info(LogTags.GameData, $"[Statistics] 도전 횟수가 증가합니다. {ChallengeCount}");
        }

        //================================================================================
        // 죽음 횟수
        //--------------------------------------------------------------------------------
        public void AddDeathCount()
        {
            DeathCount += 1;
            Log.Info(LogTags.GameData, $"[Statistics] 죽음 횟수가 증가합니다. {DeathCount}");
        }

        private void ResetChallengeCount()
        {
            ChallengeCount = 0;
        }

        private void ResetDeathCount()
        {
            DeathCount = 0;
        }


        //================================================================================
        // 활성화된 버프
        //--------------------------------------------------------------------------------
        public void RegisterBuff(BuffEntity buffEntity)
        {
            // A buff already registered under the same name is refused with a warning and keeps
            // its old level, duration and stack; RegisterStack is the way to change the stack of
            // an existing entry.
            VBuff result = ActiveBuffs.Find(x => x.Name == buffEntity.Name);
            if (result != null) 
            {
                Log.Warning(LogTags.GameData, "[Statistics] 이미 등록된 활성화 버프(" + buffEntity.Name.ToLogString() + ")를 등록할 수 없습니다.");
            }
            else
            {
                ActiveBuffs.Add(new VBuff(buffEntity.Name, buffEntity.Level, buffEntity.AssetData.Duration, buffEntity.Stack));
                Log.Info(LogTags.GameData, $"[Statistics] 활성화 버프({buffEntity.Name.ToLogString()})를 등록합니다. 레벨:({buffEntity.Level}), 스택:({buffEntity.Stack})");
            }
        }

        public void UnregisterBuff(BuffNames buffName)
        {
            // An unknown name is ignored without a log entry.
            VBuff result = ActiveBuffs.Find(x => x.Name == buffName);
            if (result != null)
            {
                ActiveBuffs.Remove(result);
                Log.Info(LogTags.GameData, "[Statistics] 활성화 버프(" + buffName.ToLogString() + ")를 등록 해제합니다.");
            }
        }

        public void ClearActiveBuff()
        {
            // The guard only skips the log line when the list is already empty; the list ends up
            // empty either way.
            if (0 < ActiveBuffs.Count)
            {
                Log.Info(LogTags.GameData, $"[Statistics] 모든 활성화 버프를 등록 해제합니다. 등록된 활성화 버프의 수:({ActiveBuffs.Count})");
                ActiveBuffs.Clear();
            }
        }

        public void RegisterStack(BuffNames buffName, int buffStack)
        {
            // A buff that is not registered is skipped silently, so a stack set before
            // RegisterBuff is lost.
            VBuff result = ActiveBuffs.Find(x => x.Name == buffName);
            if (result != null)
            {
                result.Stack = buffStack;
                Log.Info(LogTags.GameData, $"[Statistics] 등록된 활성화 버프({buffName.ToLogString()})의 스택({buffStack})을 갱신합니다.");
            }
        }

        /// <summary>
        /// Returns 0 for a buff that is not registered, which looks the same as a registered buff
        /// with stack 0; Contains tells the two apart.
        /// </summary>
        public int FindStack(BuffNames buffName)
        {
            VBuff result = ActiveBuffs.Find(x => x.Name == buffName);
            if (result != null)
            {
                return result.Stack;
            }
            return 0;
        }

        public bool Contains(BuffNames buffName)
        {
            VBuff result = ActiveBuffs.Find(x => x.Name == buffName);
            if (result != null)
            {
                return true;
            }
            return false;
        }

        //================================================================================
        // 패시브 트리거
        //--------------------------------------------------------------------------------
        public void AddTrrigerCount(PassiveNames passiveName)
        {
            // Counting starts at 1 on the first trigger and grows by one per call, so three calls
            // for the same passive give 3.
            string friendlyName = passiveName.ToString();
            if (PassiveTriggerCounts.ContainsKey(friendlyName) == false)
            {
                PassiveTriggerCounts.Add(friendlyName, 1);
                return;
            }
            if (PassiveTriggerCounts.ContainsKey(friendlyName))
            {
                PassiveTriggerCounts[friendlyName] += 1;
            }
        }

        public void UnregisterTrriger(PassiveNames passiveName)
        {
            string friendlyName = passiveName.ToString();
            // Removes the whole entry rather than decrementing it, so GetTriggerCount then reports
            // 0 and the next trigger starts again at 1.
            if (PassiveTriggerCounts.ContainsKey(friendlyName))
            {
                PassiveTriggerCounts.Remove(friendlyName);
            }
        }

        /// <summary>
        /// Private, and within this class it is called only from ClearIngameData.
        /// </summary>
        private void ClearTrrigerCount()
        {
            PassiveTriggerCounts.Clear();
        }

        public int GetTriggerCount(PassiveNames passiveName)
        {
            string friendlyName = passiveName.ToString();
            if (PassiveTriggerCounts.ContainsKey(friendlyName))
            {
                return PassiveTriggerCounts[friendlyName];
            }
            return 0;
        }

        //================================================================================
        // 1회 한정 패시브 스킬의 사용 유무
        //--------------------------------------------------------------------------------
        public bool ContainsOneTimePassive(PassiveNames passiveName)
        {
            string friendlyName = passiveName.ToString();
            // True once RegisterOneTimePassive has run for this passive, until ClearOneTimePassive
            // empties the list.
            if (OneTimePassives.Contains(friendlyName))
            {
                return true;
            }
            return false;
        }

        public void RegisterOneTimePassive(PassiveNames passiveName)
        {
            string friendlyName = passiveName.ToString();
            // The guard keeps each passive name in the list at most once.
            if (OneTimePassives.Contains(friendlyName) == false)
            {
                OneTimePassives.Add(friendlyName);
            }
        }

        public void ClearOneTimePassive()
        {
            OneTimePassives.Clear();
        }

        //================================================================================
        // 처치한 몬스터
        //--------------------------------------------------------------------------------
        public void RegisterKilledMonster(CharacterNames monsterName)
        {
            // The first kill adds the key with 1 and each later kill adds one, so killing the same
            // monster twice gives 2.
            string monsterKey = monsterName.ToString();
            if (KilledMonsters.ContainsKey(monsterKey))
            {
                // 이전에 처치한 이력이 있다면 카운트를 추가한다.
                KilledMonsters[monsterKey] += 1;
            }
            else
            {
                KilledMonsters.Add(monsterKey, 1);
            }

            // The logged count is read after the update, so it includes this kill.
            Log.Info(LogTags.GameData, "[Statistics] {0}, 처치 횟수를 추가합니다. KillCount:{1}", monsterName.ToLogString(), KilledMonsters[monsterKey]);
        }

        /// <summary>
        /// Not called by ClearIngameData, so kill counts survive the per-run reset.
        /// </summary>
        private void ClearKilledMonsters()
        {
            KilledMonsters.Clear();
        }

        public int GetKillCount(CharacterNames monsterName)
        {
            string friendlyName = monsterName.ToString();
            if (KilledMonsters.ContainsKey(friendlyName))
            {
                return KilledMonsters[friendlyName];
            }
            return 0;
        }

        public int GetBossKillCount()
        {
            int bossKillCount = 0;

            // Returns 0 when KilledMonsters fails IsValid.
            if (KilledMonsters.IsValid())
            {
                string[] monsterNames = KilledMonsters.Keys.ToArray();
                for (int i = 0; i < monsterNames.Length; ++i)
                {
                    // Each stored key is turned back into CharacterNames and its character data is
                    // looked up, one lookup per distinct monster.
                    CharacterData data = JsonDataManager.FindCharacterDataClone(monsterNames[i].ToEnum<CharacterNames>());
                    // Entries whose data fails IsValid are skipped; for kills of A:3 (boss) and
                    // B:5 (not boss) the result is 3.
                    if (data.IsValid() && data.Grade == MonsterGrades.Boss)
                    {
                        bossKillCount += KilledMonsters[monsterNames[i]];
                    }
                }
            }

            return bossKillCount;
        }

        //================================================================================
        // 판매용 아이템
        //--------------------------------------------------------------------------------
        public bool ContainsItemForSale(int index)
        {
            if (ItemsForSale != null)
            {
                // Returns the first entry with this SellIndex, or false when none matches.
                VItem result = ItemsForSale.Find(x => x.SellIndex == index);
                if (result != null)
                {
                    return true;
                }
            }
            return false;
        }

        public VItem FindItemForSale(int index)
        {
            if (ItemsForSale != null)
            {
                VItem result = ItemsForSale.Find(x => x.SellIndex == index);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        public void RegisterItemForSale(int index, VItem itemInfo)
        {
            if (ItemsForSale != null)
            {
                // The caller's item has its SellIndex overwritten before the search, so the object
                // changes even when it replaces another entry.
                itemInfo.SellIndex = index;

                for (int i = 0; i < ItemsForSale.Count; ++i)
                {
                    if (ItemsForSale[i].SellIndex == index)
                    {
                        // An entry already at this index is replaced in place, keeping list order;
                        // otherwise the item is appended, so while this method is the only writer
                        // each SellIndex appears once.
                        ItemsForSale[i] = itemInfo;
                        return;
                    }
                }

                ItemsForSale.Add(itemInfo);
            }
        }

        public void UnregisterItemForSale(int index)
        {
            if (ItemsForSale != null)
            {
                for (int i = 0; i < ItemsForSale.Count; ++i)
                {
                    if (ItemsForSale[i].SellIndex == index)
                    {
                        // Only the first match is removed; an index that is not listed does
                        // nothing.
                        ItemsForSale.RemoveAt(i);
                        return;
                    }
                }
            }
        }

        public void ClearItemForSale()
        {
            ItemsForSale.Clear();
        }

        //================================================================================
        // 시간 기록
        //--------------------------------------------------------------------------------
        public void RegisterGameStartTime()
        {
            GameStartTime = DateTime.Now;
        }

        public void RegisterLastSaveTime()
        {
            LastSaveTime = DateTime.Now;
        }

        public void RegisterGameClearTime()
        {
            // Elapsed time since GameStartTime; if the start was never registered, GameStartTime
            // keeps its default value and the span is very large.
            TimeSpan clearSpeed = DateTime.Now - GameStartTime;

            if (SpeedrunClearTime == TimeSpan.Zero)
            {
                SpeedrunClearTime = clearSpeed;
                return;
            }

            // Only a faster clear is kept: with a best of 02:10, a new 01:50 replaces it, while a
            // new 02:30 leaves it.
            if (SpeedrunClearTime > clearSpeed)
            {
                SpeedrunClearTime = clearSpeed;
            }
        }

        // 총 플레이 시간 : 프로필을 최초로 생성해서 저장한 시간 => 종료한 시간
        public TimeSpan GetTotalPlayTime()
        {
            // Only counts time up to the last registered save, and needs both times to have been
            // registered.
            return LastSaveTime - GameStartTime;
        }

        public string GetLastSaveTimeString()
        {
            // The invariant culture keeps the '/' and ':' in the pattern as they are, instead of
            // the user's date and time separators.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
            return LastSaveTime.ToString("yyyy/MM/dd HH:mm:ss", culture);
        }

        public string GetTotalPlayTimeString()
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
            // Whole days are folded into the hours, e.g. 1 day 2 h 5 min prints "26:05".
            TimeSpan totalPlayTime = GetTotalPlayTime();
            // Only hours and minutes are shown, so 1 h 5 min 59 s prints "01:05".
            return string.Format(culture, "{0:00}:{1:00}", (int)totalPlayTime.TotalHours, totalPlayTime.Minutes);
        }

        public string GetSpeedrunClearTimeString()
        {
            if (SpeedrunClearTime == TimeSpan.Zero)
            {
                // Shown before any clear has been recorded.
                return "-";
            }

            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
            // Same form as play time, with whole days folded into the hours.
            return string.Format(culture, "{0:00}:{1:00}", (int)SpeedrunClearTime.TotalHours, SpeedrunClearTime.Minutes);
        }

        //================================================================================
        // 기타
        //--------------------------------------------------------------------------------
        public void OnLoadGameData()
        {
            if (ActiveBuffs != null)
            {
                for (int i = 0; i < ActiveBuffs.Count; ++i)
                {
                    // Each restored buff rebuilds its own runtime state after the save data is
                    // read.
                    ActiveBuffs[i].OnLoadGameData();
                }
            }
        }

        public void ClearIngameData()
        {
            // Kill counts, challenge and death counters, and the recorded times are not touched
            // here.
            ClearActiveBuff();          // 활성화 버프
            ClearTrrigerCount();        // 패시브 발동횟수
            ClearOneTimePassive();      // 1회 패시브
            ClearItemForSale();         // 판매용 아이템
        }
    }
}
