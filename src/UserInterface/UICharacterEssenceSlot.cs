/*
 * Shows one essence in a character slot tile and, on hover, a details popup for it. Assign records
 * only essences other than None. Hovering adds a selection frame. The popup is kept in
 * _essenceDetails by SpawnItemDetails and closed again on pointer exit.
 */
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UICharacterEssenceSlot : UIItemSlotTile
    {
        private EssenceNames _essenceName;
        private UIEssenceDetails _essenceDetails;

        /// <summary>
        /// A None essence is ignored completely, so the slot keeps its previous essence and
        /// display.
        /// </summary>
        public override void Assign(EssenceNames essenceName)
        {
            if (essenceName != EssenceNames.None)
            {
                _essenceName = essenceName;
                base.Assign(essenceName);
            }
        }

        public override void OnPointerEnter()
        {
            base.OnPointerEnter();
            SpawnSelectSlotFrame(UISelectFrameTypes.BlacksmithSalvage, transform);
        }

        public override void OnPointerExit()
        {
            base.OnPointerExit();
            DespawnItemDetails();
        }

        /// <summary>
        /// Opens details only when an essence is set and no popup is open yet, so repeated calls
        /// never stack popups. The popup is placed at the slot's anchored position plus
        /// DetailsPopupOffset.
        /// </summary>
        protected override void SpawnItemDetails()
        {
            if (_essenceName != EssenceNames.None && _essenceDetails == null)
            {
                _essenceDetails = BeldeRen.XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnDetails(UIDetailsNames.Essence) as UIEssenceDetails;
                if (_essenceDetails != null)
                {
                    _essenceDetails.anchoredPosition3D = rectTransform.anchoredPosition3D + DetailsPopupOffset;
                    _essenceDetails.Setup(_essenceName);
                }
            }
        }

        /// <summary>
        /// Closes the popup through CloseWithFailure and drops the reference, so the next hover can
        /// open a new one.
        /// </summary>
        protected override void DespawnItemDetails()
        {
            if (_essenceDetails != null)
            {
                _essenceDetails.CloseWithFailure();
                _essenceDetails = null;
            }
        }
    }
}
