/*
 * An interactable switch that flips the scene between an off (outside) state and an on (inside)
 * state behind a screen fade. TryOperate gates each press on the character's state and an optional
 * NPC unlock. Operate then starts ProcessSwitch, which flips _objectsActive, fades, blocks input,
 * waits FadeInDuration, and then runs SwitchOn or SwitchOff, teleports the player and pauses or
 * resumes the CharacterManager. _objectsActive also picks the Enter/Exit prompt. _operateResting
 * and _switchCoroutine stop a second press from starting while a switch is in progress.
 * Initialization puts the scene in the off state to match the flag's default of false.
 */
using System.Collections;
using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.Setting;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class BackgroundSwitcher : InteractionObject
    {
        /// <summary>
        /// ProcessSwitch writes only the paired switcher's flag, through the ObjectsActive setter,
        /// and toggles none of its objects, so the pair shows matching Enter/Exit text while this
        /// switcher does the work.
        /// </summary>
        [Tooltip("활성화 여부를 공유합니다.")]
        public BackgroundSwitcher LinkedBackgroundSwitcher;

        /// <summary>
        /// When this is not None, TryOperate requires this NPC to be unlocked in the profile.
        /// AutoSetting copies the enum into the string, and OnValidate parses the string back into
        /// the enum, so the serialized string is what restores the enum value.
        /// </summary>
        public NPCNames ConditionUnlockNPC;
        public string ConditionUnlockNPCString;

        /// <summary>
        /// The Active* arrays are shown in the on state and hidden in the off state, and the
        /// Deactive* arrays do the reverse; for spawners only the SpawnedCharacter is toggled.
        /// </summary>
        public GameObject[] ActiveObjects;
        public GameObject[] DeactiveObjects;
        public InteractionObject[] ActiveInteractions;
        public InteractionObject[] DeactiveInteractions;
        public CharacterSpawner[] DeactiveCharacterSpawners;

        /// <summary>
        /// Teleport destinations for entering (on) and leaving (off); if one is null, the player is
        /// not moved on that side.
        /// </summary>
        public Transform InsidePoint;
        public Transform OutsidePoint;

        public float SetupDelayTime;

        /// <summary>
        /// FadeInDuration is also how long ProcessSwitch waits before swapping objects, so the swap
        /// happens while the fader covers the screen; with the 0.25 defaults the swap comes 0.25 s
        /// after the press, and the fade-out takes another 0.25 s.
        /// </summary>
        public float FadeInDuration = 0.25f;
        public float FadeOutDuration = 0.25f;

        /// <summary>
        /// True means the on/inside state; it is flipped at the start of ProcessSwitch, not when
        /// the swap happens.
        /// </summary>
        private bool _objectsActive;
        /// <summary>
        /// True from the start of ProcessSwitch until its swap is done; TryOperate refuses while it
        /// is set.
        /// </summary>
        private bool _operateResting;
        /// <summary>
        /// Non-null while ProcessSwitch runs; Operate starts no new switch until it is cleared.
        /// </summary>
        private Coroutine _switchCoroutine;

        /// <summary>
        /// Write-only, so a linked switcher can mirror this flag without running its own switch.
        /// </summary>
        public bool ObjectsActive { set => _objectsActive = value; }

        public override void AutoGetComponents()
        {
            // Paths are searched under this object, so the prefab must keep the "#Point" child
            // with both named points.
            InsidePoint = this.FindTransform("#Point/InsidePoint");
            OutsidePoint = this.FindTransform("#Point/OutsidePoint");
        }

        public override void AutoSetting()
        {
            if (ConditionUnlockNPC != NPCNames.None)
            {
                ConditionUnlockNPCString = ConditionUnlockNPC.ToString();
            }
        }

        protected override void OnValidate()
        {
            base.OnValidate();
            // Restores the enum from the serialized string on every inspector change.
            TSEnumEx.ConvertTo(ref ConditionUnlockNPC, ConditionUnlockNPCString, false);
        }

        public override void Initialization()
        {
            base.Initialization();
            // Forces the off layout at start so the scene agrees with _objectsActive, which starts
            // false.
            SwitchOff();
        }

        public override string GetInteractionString()
        {
            // The prompt names the action the next press performs: Exit while inside, Enter while
            // outside.
            if (_objectsActive)
            {
                return JsonDataManager.FindStringClone("Exit");
            }
            else
            {
                return JsonDataManager.FindStringClone("Enter");
            }
        }

        /// <summary>
        /// Checks run cheapest and silent first. The NPC lock check is last, so its dialogue popup
        /// appears only when the character could otherwise have used the switch.
        /// </summary>
        public override bool TryOperate(TSCharacter character = null)
        {
            if (_operateResting)
            {
                return false;
            }

            if (!base.TryOperate(character))
            {
                return false;
            }

            // The character must be grounded, in the Normal condition, and idle or walking; any
            // other state rejects the press without feedback.
            if (!character.Controller.State.IsGrounded)
            {
                return false;
            }

            if (!character.ConditionState.Compare(CharacterConditions.Normal))
            {
                return false;
            }

            if (!character.MovementState.Or(MovementStates.Idle, MovementStates.Walking))
            {
                return false;
            }

            if (ConditionUnlockNPC != NPCNames.None)
            {
                if (!ProfileInfo.NPC.IsUnlocked(ConditionUnlockNPC.ToString()))
                {
                    SpawnLockedDialoguePopup();
                    return false;
                }
            }

            return true;
        }

        private void SpawnLockedDialoguePopup()
        {
            // Uses the NPC's Lock-type dialogue lines; if none exist, the press is still refused
            // and only an error is logged.
            DialogueStringData[] dialogues = JsonDataManager.GetDialogStringData(ConditionUnlockNPC, DialogueTypes.Lock);
            if (dialogues.IsValid())
            {
                // OnDespawnLockedDialoguePopup is passed as the close callback, so the NPC is
                // deselected whenever this popup goes away.
                UIDialoguePopup popup = UIManager.Instance.PopupManager.SpawnDialoguePopup<UIDialoguePopup>(UIPopupNames.Dialogue, OnDespawnLockedDialoguePopup);
                if (popup != null)
                {
                    popup.Setup(ConditionUnlockNPC, false, dialogues);
                    // Centers the popup on its anchor.
                    popup.rectTransform.anchoredPosition = Vector2.zero;
                }
            }
            else
            {
                Log.Error($"NPC({ConditionUnlockNPC})의 잠금 대화를 찾을 수 없어 다이얼로그를 열 수 없습니다.");
            }
        }

        /// <summary>
        /// popupResult is ignored; on any close, the NPC is looked up on the current stage and
        /// deselected if it is found.
        /// </summary>
        private void OnDespawnLockedDialoguePopup(bool popupResult)
        {
            NPC npc = GameApp.Instance.gameManager.Stage.FindNPC(ConditionUnlockNPC);
            if (npc != null)
            {
                // NPC 선택 해제
                npc.Deselect();
            }
        }

        public override void Operate()
        {
            base.Operate();

            // A press while a switch is running reaches base.Operate but does not start a second
            // coroutine.
            if (_switchCoroutine == null)
            {
                _switchCoroutine = StartCoroutine(ProcessSwitch());
            }
        }

        protected IEnumerator ProcessSwitch()
        {
            // 체이지 여부(v)
            _objectsActive = !_objectsActive;

            // 같이 체이지 시킬 배경 스위처(v)
            if (LinkedBackgroundSwitcher != null)
            {
                LinkedBackgroundSwitcher.ObjectsActive = _objectsActive;
            }

            // Set before the fade starts, so a press during the transition is rejected in
            // TryOperate.
            _operateResting = true;

            SpawnUIFader();

            // UI 버튼 소리 
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Press_Button);

            // 캐릭터 이동 막기
            Singleton<GameSetting>.Instance.Input.BlockCharacterInput();

            // 페이드 인 되는 시간까지 대기
            yield return new WaitForSeconds(FadeInDuration);

            // 스위치 On/Off 시키기
            if (_objectsActive)
            {
                // Order inside: objects swap, then the player moves to InsidePoint, then other
                // characters pause while the player is inside.
                SwitchOn();

                Teleport(InsidePoint);

                // 캐릭터 매니저 일시정지
                Singleton<CharacterManager>.Instance.Pause();
            }
            else
            {
                // The mirror path restores the outside layout, moves the player to OutsidePoint
                // and resumes the CharacterManager.
                SwitchOff();

                Teleport(OutsidePoint);

                // 캐릭터 매니저 작동
                Singleton<CharacterManager>.Instance.Unpause();
            }

            // Cleared only after the swap and teleport, and before input is unblocked, so the next
            // press can only come after the scene is consistent.
            _operateResting = false;

            // 상호작용 텍스트 갱신
            RefreshInteractionText();

            // 캐릭터 이동 가능하게 하기
            Singleton<GameSetting>.Instance.Input.UnblockCharacterInput();

            // Cleared last, which lets Operate start a new switch.
            _switchCoroutine = null;
        }

        /// <summary>
        /// Each interaction appears only if its DetermineAppear agrees, and disappears only if its
        /// DetermineDisappear agrees; spawners with no spawned character are skipped.
        /// </summary>
        private void SwitchOn()
        {
            // 활성화 오브젝트 켜기
            if (ActiveObjects.IsValidArray())
            {
                for (int i = 0; i < ActiveObjects.Length; i++)
                {
                    ActiveObjects[i].SetActive(true);
                }
            }

            // 비활성화 오브젝트 끄기
            if (DeactiveObjects.IsValidArray())
            {
                for (int i = 0; i < DeactiveObjects.Length; i++)
                {
                    DeactiveObjects[i].SetActive(false);
                }
            }

            // 나타낼 상호작용
            if (ActiveInteractions.IsValid())
            {
                for (int i = 0; i < ActiveInteractions.Length; i++)
                {
                    if (ActiveInteractions[i].DetermineAppear())
                    {
                        ActiveInteractions[i].Appear();
                    }
                }
            }

            // 숨길 상호작용
            if (DeactiveInteractions.IsValid())
            {
                for (int i = 0; i < DeactiveInteractions.Length; i++)
                {
                    if (DeactiveInteractions[i].DetermineDisappear())
                    {
                        DeactiveInteractions[i].Disappear();
                    }
                }
            }

            // 숨길 스포너
            if (DeactiveCharacterSpawners.IsValidArray())
            {
                for (int i = 0; i < DeactiveCharacterSpawners.Length; i++)
                {
                    if (DeactiveCharacterSpawners[i].SpawnedCharacter != null)
                    {
                        DeactiveCharacterSpawners[i].SpawnedCharacter.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Exact reverse of SwitchOn. It is public so other code can reset the layout, and it does
        /// not change _objectsActive.
        /// </summary>
        public void SwitchOff()
        {
            // 활성화 오브젝트 끄기
            if (ActiveObjects.IsValidArray())
            {
                for (int i = 0; i < ActiveObjects.Length; i++)
                {
                    ActiveObjects[i].SetActive(false);
                }
            }

            // 비활성화 오브젝트 켜기
            if (DeactiveObjects.IsValidArray())
            {
                for (int i = 0; i < DeactiveObjects.Length; i++)
                {
                    DeactiveObjects[i].SetActive(true);
                }
            }

            // 나타낼 상호작용
            if (ActiveInteractions.IsValid())
            {
                for (int i = 0; i < ActiveInteractions.Length; i++)
                {
                    if (ActiveInteractions[i].DetermineDisappear())
                    {
                        ActiveInteractions[i].Disappear();
                    }
                }
            }

            // 숨길 상호작용
            if (DeactiveInteractions.IsValid())
            {
                for (int i = 0; i < DeactiveInteractions.Length; i++)
                {
                    if (DeactiveInteractions[i].DetermineAppear())
                    {
                        DeactiveInteractions[i].Appear();
                    }
                }
            }

            // 숨길 스포너
            if (DeactiveCharacterSpawners.IsValidArray())
            {
                for (int i = 0; i < DeactiveCharacterSpawners.Length; i++)
                {
                    if (DeactiveCharacterSpawners[i].SpawnedCharacter != null)
                    {
                        DeactiveCharacterSpawners[i].SpawnedCharacter.SetActive(true);
                    }
                }
            }
        }

        private void Teleport(Transform point)
        {
            if (point != null)
            {
                // Sends the point's world position to the CharacterManager.
                Singleton<CharacterManager>.Instance.TeleportPlayer(point.position);
            }
        }

        /// <summary>
        /// 페이드 인 후 페이드 아웃되는 UI 페이더를 생성합니다.
        /// </summary>
        protected void SpawnUIFader()
        {
            // One fader is spawned per switch; it fades in over FadeInDuration and then out over
            // FadeOutDuration on its own, and nothing is done if spawning returns null.
            UIFader fader = ResourcesManager.SpawnUIFader();
            if (fader != null)
            {
                // 페이드 인 시킵니다. 
                fader.SetFadeInTime(FadeInDuration, 0);
                fader.SetFadeOutTime(FadeOutDuration, 0);
                fader.FadeInOut();
            }
        }
    }
}
