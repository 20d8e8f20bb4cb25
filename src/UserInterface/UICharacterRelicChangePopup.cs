/*
 * Relic change popup: it previews a chosen relic on the selected character and closes once a relic
 * swap is broadcast. Open refreshes the slot group, clears the details, registers the selectable
 * elements and picks the selected slot. Selecting a relic slot through a global event reloads the
 * synergy scroll in preview mode, and closing resets the preview.
 */
using TMPro;
using Rewired;
using Rewired.UI.ControlMapper;
using Sirenix.OdinInspector;
using System;
using System.Linq;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UICharacterRelicChangePopup : UIPopup
    {
        public UICharacterRelicSlotGroup RelicSlotGroup;
        public UICharacterRelicSynergyScroll SynergyScroll;
        public UICharacterRelicChangeDetailGroup DetailGroup;

		/// <summary>
		/// Read anew on each access, so it follows the currently selected character and may be
		/// null.
		/// </summary>
		private VCharacter CharacterInfo
        {
            get {
                return GameApp.GetSelectedCharacter();
            }
		}
		#region # Init & Finalize

		public override void AutoGetComponents()
        {
            this.SynergyScroll = this.GetComponentInChildren<UICharacterRelicSynergyScroll>();
            this.RelicSlotGroup = this.GetComponentInChildren<UICharacterRelicSlotGroup>();
            this.DetailGroup = this.GetComponentInChildren<UICharacterRelicChangeDetailGroup>();
        }

        protected override void RegisterGlobalEvent()
		{
			base.RegisterGlobalEvent();
            GlobalEvent<RelicNames>.Register(GlobalEventType.ITEM_RELIC_CHANGE_SELECT, this.OnSelectRelicSlot);
            GlobalEvent<VRelic>.Register(GlobalEventType.ITEM_RELIC_SWAP, this.OnSwapRelic);
		}

		protected override void UnregisterGlobalEvent()
		{
			base.UnregisterGlobalEvent();
			GlobalEvent<RelicNames>.Unregister(GlobalEventType.ITEM_RELIC_CHANGE_SELECT, this.OnSelectRelicSlot);
            GlobalEvent<VRelic>.Unregister(GlobalEventType.ITEM_RELIC_SWAP, this.OnSwapRelic);
		}

		/// <summary>
		/// The slot group is set up once in Awake, while each Open only refreshes it.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			this.RelicSlotGroup.Setup();
		}

		#endregion

		/// <summary>
		/// Forwards each logic update to the synergy scroll and the detail group.
		/// </summary>
		public override void LogicUpdate()
		{
			base.LogicUpdate();
            this.SynergyScroll.LogicUpdate();
            this.DetailGroup.LogicUpdate();
		}

		#region # Command


		public override void Open()
		{
			base.Open();
			this.RefreshItems();
            this.DetailGroup.Clear();
			this.RegisterSelectPoint();
            this.RelicSlotGroup.SetSelectSlot();
		}

		/// <summary>
		/// Sets a preview relic on the selected character; OnClose resets it.
		/// </summary>
		public void Setup(RelicNames relicName)
        {
            if( CharacterInfo != null ) {
                CharacterInfo.Relic.SetPreview(relicName);
            }
		}

		public override void OnClose(bool result)
        {
            if (CharacterInfo != null) {
                CharacterInfo.Relic.ResetPreviewRelic();
            }
            base.OnClose(result);
        }

        #endregion

        #region # EventHandler

        /// <summary>
        /// The relic name passed with the event goes to the synergy scroll as the one to ignore,
        /// and the scroll gets this popup as its ChangePopup.
        /// </summary>
        public void OnSelectRelicSlot(RelicNames ignoreRelicName)
        {
            SynergyScroll.ChangePopup = this;
            SynergyScroll.Refresh(UIModeTypes.Preview, ignoreRelicName);
		}

        /// <summary>
        /// Any swap event closes the popup with success; the swapped relic itself is not read.
        /// </summary>
        public void OnSwapRelic(VRelic relicInfo)
        {
            CloseWithSuccess();
        }

        public void RegisterSelectPoint()
        {
            PointerEvents = this.GetComponentsInChildren<TSUIPointerEvent>();
            XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.RegisterActivatePointerEvents(PointerEvents);
			XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(2000);
        }

		public void RefreshItems()
		{
			RelicSlotGroup.Refresh();
        }
        #endregion
    }
}
