/*
 * Lets the player open the world map popup from a waypoint that stays operable after use.
 * TryOperate fails while the profile has no current stage. Operate schedules the popup after the
 * activate or the operate interaction duration, depending on whether the waypoint is already
 * active, and then runs base.Operate. A minimap icon keyed by the object's name is spawned on
 * enable and removed on disable. Deselecting closes the world map if it is the centre popup.
 */
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
using ObmeRix.Stage;
namespace ObmeRix
{
    public class Waypoint : MapObject
    {
        public bool SaveActiveStageOnInit; 	           /// <summary> 초기화 시점에 활성화되었었던 스테이지로 저장 (스테이지 동적 생성시 체크 OFF, 원래 OFF) </summary>
        public Transform SpawnPoint; 	           /// <summary> 캐릭터 소환 위치 </summary>
        public bool ActiveDifficulty; 	      /// <summary> 활성화 시 난이도 선택 가능 </summary>

        public override void AutoGetComponents()
        {
            SpawnPoint = this.FindTransform("#Point/SpawnPoint");
        }

        public override void AutoSetting()
        {
            // These flags are forced on at every AutoSetting run, overriding inspector values.
            ActivatedByInteraction = true;
            InfinityOperation = true;
            UseInteractionUI = true;
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            // Re-enabling an already active waypoint replays its activate animation.
            if (IsInitialized && IsActive)
            {
                PlayActivateAnimation();
            }

            Vector2 offset = new Vector2(0f, -8f);
            SpawnMinimapIcon(MinimapObjectNames.WayPoint, name.ToString(), offset);
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();

            DespawnHUDMinimapIcon(MinimapObjectNames.WayPoint, name.ToString());
        }

        public override void Deselect()
        {
            base.Deselect();

            if (UIManager.Instance.PopupManager.CenterPopupName == UIPopupNames.WorldMap)
            {
                UIManager.Instance.PopupManager.DespawnCenterPopup();
            }
        }

        public override bool TryOperate(TSCharacter character)
        {
            // Does not call base.TryOperate, so the stage check alone decides.
            if (ProfileInfo.Stage.CurrentStageName == StageNames.None)
            {
                return false;
            }
            return true;
        }

        public override void Operate()
        {
            if (IsActive == false)
            {
                // The first use turns on the activate interaction animation and waits its duration
                // before showing the popup.
                UseCharacterInteractAnimationOnActivate = true;
                CoroutineNextTimer(CharacterInteractDurationOnActivate, SpawnWorldMapPopup);
            }
            else
            {
                CoroutineNextTimer(CharacterInteractDurationOnOperate, SpawnWorldMapPopup);
            }
            base.Operate();
        }

        private void SpawnWorldMapPopup()
        {
            UIPopup popup = UIManager.Instance.PopupManager.SpawnCenterPopup(UIPopupNames.WorldMap, null);
            if (popup != null)
            {
                UIWorldMapPopup worldMap = popup as UIWorldMapPopup;
                if (worldMap != null)
                {
                    worldMap.Setup(ActiveDifficulty);
                }
            }
        }
    }
}
