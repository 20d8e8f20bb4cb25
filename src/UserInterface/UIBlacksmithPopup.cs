/*
 * Hosts the blacksmith popup. It owns one replaceable contents panel, spawned under ContentsRect
 * for the chosen tab type. It also passes per-frame logic on to that panel and to the tab
 * controller. Open sets up the tabs. Closing or respawning despawns the current panel first, so
 * there is never more than one. Deactivate passes on to the panel, and LogicUpdate stops passing
 * updates on while the popup is in deactivate mode.
 */
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIBlacksmithPopup : UIPopup
    {
        public UIBlacksmithTabGroupController TabController;
        public UIBlacksmithDismantle CraftDismantle;

        public UIBlacksmithContents Contents { get; set; }
        /// <summary>
        /// 제작 기능?
        /// </summary>
        public bool Craftable { get; set; }

        public RectTransform ContentsRect;

        // 아이템 디테일 팝업이 표시될 위치를 미세 조정할 때 사용합니다.
        public Vector3 ItemDetailsOffset;

        /// <summary>
        /// Looks up child references. ContentsRect is found by the path "Rect/#Contents" and
        /// becomes the parent of every contents panel that SpawnContents creates.
        /// </summary>
        public override void AutoGetComponents()
        {
            TabController = GetComponentInChildren<UIBlacksmithTabGroupController>();
            CraftDismantle = GetComponentInChildren<UIBlacksmithDismantle>();

            ContentsRect = this.FindComponent<RectTransform>( "Rect/#Contents");
        }

        public override void Open()
        {
            base.Open();

            TabController.Setup();
        }

        /// <summary>
        /// The panel is despawned and the reference cleared before the base close runs. A later
        /// Open therefore has no contents until SpawnContents is called again.
        /// </summary>
        public override void OnClose(bool result)
        {
            if (Contents != null)
            {
                Contents.Despawn();
                Contents = null;
            }

            base.OnClose(result);
        }

        /// <summary>
        /// The base update runs first. While DeactivateMode is set, neither the contents panel nor
        /// the tab controller gets an update.
        /// </summary>
        public override void LogicUpdate()
        {
            base.LogicUpdate();

            if (DeactivateMode)
            {
                return;
            }

            if (Contents != null)
            {
                Contents.LogicUpdate();
            }

            if (TabController != null)
            {
                TabController.LogicUpdate();
            }
        }

        public override void Deactivate()
        {
            base.Deactivate();

            if (Contents != null)
            {
                Contents.DeactivatePopup();
            }
        }

        public void Setup()
        {
        }

        /// <summary>
        /// Despawns any current panel, then spawns the prefab for the given type under
        /// ContentsRect. The new panel is placed at zero anchored position and given this popup
        /// through Setup.
        /// </summary>
        public void SpawnContents(ToggleSlotTypes type)
        {
            if (Contents != null)
            {
                Contents.Despawn();
                Contents = null;
            }

            switch (type)
            {
                case ToggleSlotTypes.Salvage:
                    Contents = ResourcesManager.SpawnPrefab<UIBlacksmithSalvageContents>("UIBlacksmithSalvageContents", ContentsRect);
                    break;
                // Upgrade and every other type spawn nothing. Contents stays null, so the
                // placement and Setup below are skipped.
                case ToggleSlotTypes.Upgrade:
                    break;
                default:
                    break;
            }

            if (Contents != null)
            {
                Contents.anchoredPosition3D = Vector3.zero;
                Contents.Setup(this);
            }
        }

        /// <summary>
        /// Returns true while the cursor is in any state other than Normal, and false when it is
        /// Normal.
        /// </summary>
        public bool TryTrigger()
        {
            if (Singleton<CursorManager>.Instance.CursorState != CursorStates.Normal)
            {
                return true;
            }

            return false;
        }
    }
}
