/*
 * Builds and keeps up a class skill tree panel. Setup loads the skill list for a class and hands
 * it to the slot controller. Once the slots are reported as spawned, it draws the connecting lines
 * and starts the point marker. Skill changes, skill resets and character level changes arrive as
 * global events and refresh the slots and lines. Skill elements are collected through
 * AddSkillSlot. While the character has unspent skill points, a coroutine pulses the icons of
 * elements that allow it, and Close stops it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lean.Pool;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIClassSkillPopupContents : XBehaviour, IPoolable
    {
        public UISkillLineController LineController;
        public UISkillTreeSlotController SlotController;
        public RectTransform BackgroundPosition;
        public RectTransform SelectPointParent;
        public UICanvasGroupFader Fader;

        private VCharacter CharacterInfo => GameApp.GetSelectedCharacter();

        /// <summary>
        /// Elements added through AddSkillSlot, without duplicates. The twinkle loop walks them,
        /// and so does StopTwinkle.
        /// </summary>
        private List<UISkillTreeElement> _skillElements = new List<UISkillTreeElement>();
        /// <summary>
        /// Set only while the twinkle coroutine runs. StartTwinkile and StopTwinkle check it so
        /// that no more than one loop runs.
        /// </summary>
        private Coroutine _twinkleCoroutine;

        public UICharacterSkillPopup SkillPopup { get; private set; }

        /// <summary>
        /// 사용할 클래스 이름을 확인합니다.
        /// </summary>
        public CharacterClasses ClassName { get; set; }

        /// <summary>
        /// 스킬 트리가 활성화 되도록 하며 구성합니다.
        /// </summary>
        public bool IsSpawnSuccessSlot { get; set; }

        /// <summary>
        /// 표시될 스킬 리스트 입니다.
        /// </summary>
        public List<SkillData> DataList { get; private set; }

        public override void AutoGetComponents()
        {
            LineController = GetComponentInChildren<UISkillLineController>();
            SlotController = GetComponentInChildren<UISkillTreeSlotController>();
            Fader = GetComponentInChildren<UICanvasGroupFader>();
            BackgroundPosition = this.FindComponent<RectTransform>("#Background");
            SelectPointParent = this.FindComponent<RectTransform>("#SelectPoints");
        }

        public void OnSpawn()
        {
        }

        public void OnDespawn()
        {
        }

        /// <summary>
        /// Each handler registered here is unregistered with the same event type in
        /// UnregisterGlobalEvent.
        /// </summary>
        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent<SkillNames, int>.Register(GlobalEventType.GAME_DATA_ADD_CHARACTER_SKILL, OnChangedPlayerCharacterSkillLevel);
            GlobalEvent<SkillNames, int>.Register(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_REFRESH, OnChangedPlayerCharacterSkillLevel);
            GlobalEvent.Register(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_RESET, OnResetPlayerCharacterSkills);
            GlobalEvent.Register(GlobalEventType.GAME_DATA_CHARACTER_LEVEL_CHANGED, OnCharacterLevelUp);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<SkillNames, int>.Unregister(GlobalEventType.GAME_DATA_ADD_CHARACTER_SKILL, OnChangedPlayerCharacterSkillLevel);
            GlobalEvent<SkillNames, int>.Unregister(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_REFRESH, OnChangedPlayerCharacterSkillLevel);
            GlobalEvent.Unregister(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_RESET, OnResetPlayerCharacterSkills);
            GlobalEvent.Unregister(GlobalEventType.GAME_DATA_CHARACTER_LEVEL_CHANGED, OnCharacterLevelUp);
        }

        /// <summary>
        /// The three handlers do the same work: refresh slots and lines, then start or stop
        /// twinkling based on the remaining points.
        /// </summary>
        private void OnChangedPlayerCharacterSkillLevel(SkillNames skillName, int skillLevel)
        {
            SlotController?.Refresh();
            LineController?.RefreshLines();

            Twinkle();
        }

        private void OnResetPlayerCharacterSkills()
        {
            SlotController?.Refresh();
            LineController?.RefreshLines();

            Twinkle();
        }

        private void OnCharacterLevelUp()
        {
            SlotController?.Refresh();
            LineController?.RefreshLines();

            Twinkle();
        }

        /// <summary>
        /// A new class resets the slot flag and reloads the skill list, so ProcessSetup waits for
        /// the new slots. For the same class, the existing slots are only refreshed. SkillPopup is
        /// stored in both cases.
        /// </summary>
        public void Setup(CharacterClasses className, UICharacterSkillPopup skillPopup)
        {
            SkillPopup = skillPopup;

            if (ClassName != className)
            {
                IsSpawnSuccessSlot = false;
                ClassName = className;
                StartXCoroutine(ProcessSetup(false));
            }
            else
            {
                StartXCoroutine(ProcessSetup(true));
            }
            Log.Info(LogTags.UI_Skill, "{0} 직업의 기술 트리를 설정합니다.", className.ToLogString());
        }

        /// <summary>
        /// Makes the fader fully visible and removes old lines before the slots are built, then
        /// fades out once the slots are ready.
        /// </summary>
        private IEnumerator ProcessSetup(bool isLoaded)
        {
            Fader?.SetAlpha(1);
            LineController?.DespawnSkillLines();

            if (!isLoaded)
            {
                LoadCharacterSkills();
                SlotController?.Setup(DataList);

                // Waits one frame at a time until IsSpawnSuccessSlot is set from elsewhere. The
                // lines and twinkle below run only after that.
                while (true)
                {
                    if (IsSpawnSuccessSlot)
                    {
                        break;
                    }
                    yield return null;
                }
            }
            else
            {
                SlotController?.Refresh(DataList);
            }
            Fader?.FadeOut();

            // 스킬 포인트 연결 표시
            LineController?.Setup(CharacterInfo.Skill);

            // 포인트 마커 표시
            Twinkle();
        }

        public void Close()
        {
            StopTwinkle();
        }

        /// <summary>
        /// Reuses DataList when it exists. The class name is converted to a character name to fetch
        /// the skill names. Each skill's data is cloned, and only valid skills that are not blocked
        /// are kept, in the order they were fetched.
        /// </summary>
        private void LoadCharacterSkills()
        {
            Log.Info(LogTags.UI_Skill, "해당하는 기술 정보를 불러옵니다.");
            // 기술 서브 UI 구성하기
            if (DataList == null)
            {
                DataList = new List<SkillData>();
            }
            else
            {
                DataList.Clear();
            }

            // 캐릭터 클래스에 해당하는 직업의 스킬 리스트를 불러오기
            List<SkillNames> skills = JsonDataManager.GetSkillNames(ClassName.ToString().ConvertTo<CharacterNames>());
            for (int n = 0; n < skills.Count; n++)
            {
                SkillData data = JsonDataManager.FindSkillDataClone(skills[n]);
                // 블록되지 않은 스킬만 리스트에 포함합니다.
                if (DataValidator.IsValid(data) && !data.IsBlock)
                {
                    // An entry already in the list is logged as an error and not added again.
                    if (DataList.Contains(data))
                    {
                        Log.Error("이미 기술 트리에 등록된 기술이 존재합니다. Name:", data.Name);
                    }
                    else
                    {
                        DataList.Add(data);
                    }
                }
            }
        }

        public void RefreshSlotElements()
        {
            SlotController?.Refresh();
        }

        public void AddSkillSlot(UISkillTreeElement skillSlot)
        {
            if (!_skillElements.Contains(skillSlot))
            {
                _skillElements.Add(skillSlot);
            }
        }

        /// <summary>
        /// Does nothing without a selected character. Twinkling starts when any skill points remain
        /// and stops when none are left.
        /// </summary>
        public void Twinkle()
        {
            if (CharacterInfo == null)
            {
                return;
            }
            if (CharacterInfo.Skill.GetTotalRemainingPoint() > 0)
            {
                StartTwinkile();
            }
            else
            {
                StopTwinkle();
            }
        }

        private void StartTwinkile()
        {
            if (ReferenceEquals(_twinkleCoroutine, null))
            {
                // 코루틴 시작
                _twinkleCoroutine = StartXCoroutine(ProcessTwinkle());
            }
        }

        /// <summary>
        /// After the loop stops, each element recomputes its icon color, which replaces the
        /// brightness the pulse set.
        /// </summary>
        private void StopTwinkle()
        {
            if (!ReferenceEquals(_twinkleCoroutine, null))
            {
                // 코루틴 중지
                StopCoroutine(_twinkleCoroutine);

                _twinkleCoroutine = null;

                // 각각의 스킬 슬롯 중 활성화가능에 따른 아이콘 밝기 설정하기
                if (DataValidator.IsValid(_skillElements))
                {
                    // 각각의 슬롯을 리프레시 처리합니다.
                    for (int n = 0; n < _skillElements.Count; n++)
                    {
                        _skillElements[n].RefreshSkillIconColor();
                    }
                }
            }
        }

        /// <summary>
        /// Runs every frame until stopped. Brightness is PingPong(Time.time * 2, 0.6) + 0.4, which
        /// swings between 0.4 and 1.0 with a full cycle of 0.6 seconds. At Time.time 0.5,
        /// PingPong(1.0, 0.6) is 0.2, so brightness is 0.6. Because it depends only on time, all
        /// pulsing icons share one brightness.
        /// </summary>
        private IEnumerator ProcessTwinkle()
        {
            float minBrightness = 0.4f; // 최소 밝기
            float maxBrightness = 1.0f; // 원래 밝기
            float brightness = maxBrightness;
            float twinkleSpeed = 2.0f; // 밝기 깜빡임 속도 조절

            while (true)
            {
                // 각각의 스킬 슬롯 중 활성화가능에 따른 표시 설정
                for (int n = 0; n < _skillElements.Count; n++)
                {
                    // Only elements whose TryTwinkle returns true are recoloured; the others keep
                    // their current color.
                    if (_skillElements[n].TryTwinkle())
                    {
                        // PingPong 함수를 사용하여 밝기를 변화시킴
                        brightness = Mathf.PingPong(Time.time * twinkleSpeed, maxBrightness - minBrightness) + minBrightness;
                        Color color = new Color(brightness, brightness, brightness);
                        _skillElements[n].IconImage.SetColor(color);
                    }
                }
                yield return null;
            }
        }
    }
}
