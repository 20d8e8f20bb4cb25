/*
 * Rune slot in the rune grid, bound to a rune by its position. Initialize clears all visuals,
 * finds the rune name from the index, gives both rune icons that rune's sprite and writes the
 * index label. Refresh then shows the active or inactive look, depending on whether the selected
 * profile owns the rune. Hovering opens a rune details popup next to the slot along with a
 * selection frame, and leaving closes both.
 */
using Sirenix.OdinInspector;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIRuneSlotField : TSUIPointerEvent
    {
        [TitleGroup("# Reference")]
        public Image SlotImage;
        public Image RuneIcon;
        public Image DeactiveRuneIcon;
        public TextMeshProUGUI IndexText;

        public bool IsSpecialRune;

        public int Index { get; private set; }
        public RuneNames Name { get; private set; }

        private VProfile ProfileInfo
        {
            get
            {
                return GameApp.GetSelectedProfile();
            }
        }

        /// <summary>
        /// Overridden with an empty body, so the base naming step does not run for this field.
        /// </summary>
        public override void AutoNaming()
        {
        }

        public override void AutoGetComponents()
        {
            SlotImage = TSComponentEx.FindComponent<Image>(this, "Slot Image");
            RuneIcon = TSComponentEx.FindComponent<Image>(this, "Rune Icon");
            DeactiveRuneIcon = TSComponentEx.FindComponent<Image>(this, "Deactive Rune Icon");
            IndexText = TSComponentEx.FindComponent<TextMeshProUGUI>(this, "Index Text");
        }

        [TitleGroup("# Details")]
        public Vector3 DetailsPopupOffset;

        private UIRuneDetails _itemDetails;

        public void Initialize(int index)
        {
            Clear();

            // Index is set before the lookup, the sprite call and the label call, all of which
            // read Index or Name.
            Index = index;
            Name = JsonDataManager.FindRuneDataToIndex(index);

            SetRuneImage();
            SetIndexText();

            Refresh();
        }

        private void Clear()
        {
            // Everything is hidden first so a reinitialised slot keeps nothing from its previous
            // rune. SetIndexText turns the label back on.
            TSComponentEx.SetActive(RuneIcon, false);
            TSComponentEx.SetActive(DeactiveRuneIcon, false);
            TSComponentEx.SetActive(SlotImage, false);
            TSUITextEx.SetActive(IndexText, false);
        }

        public virtual void Refresh()
        {
            // Owned runes show the colored icon, the slot image and an amber index. Other runes
            // show the inactive icon and a grey index.
            if (ProfileInfo.Rune.Contains(Name))
            {
                TSComponentEx.SetActive(RuneIcon, true);
                TSComponentEx.SetActive(DeactiveRuneIcon, false);
                SlotImage.gameObject.SetActive(true);
                TSUITextEx.SetTextColor(IndexText, new Color(0.78f, 0.47f, 0f));
            }
            else
            {
                TSComponentEx.SetActive(RuneIcon, false);
                TSComponentEx.SetActive(DeactiveRuneIcon, true);
                SlotImage.gameObject.SetActive(false);
                TSUITextEx.SetTextColor(IndexText, new Color(0.35f, 0.35f, 0.35f));
            }
        }

        private void SetRuneImage()
        {
            string spriteName = Name.GetSpriteName();
            // Both icons share one sprite; which of them is visible sets how the rune looks.
            TSImageEx.SetSprite(RuneIcon, spriteName);
            TSImageEx.SetSprite(DeactiveRuneIcon, spriteName);
        }

        private void SetIndexText()
        {
            IndexText.gameObject.SetActive(true);
            IndexText.SetText(Index.ToString());
        }

        public override void OnPointerEnter()
        {
            base.OnPointerEnter();
            SpawnItemDetails();
            SpawnSelectSlotFrame(UISelectFrameTypes.Rune, transform);
        }

        public override void OnPointerExit()
        {
            base.OnPointerExit();
            DespawnItemDetails();
            DespawnSelectSlotFrame();
        }

        protected virtual void SpawnItemDetails()
        {
            // The null check stops repeated enter events from opening a second popup.
            if (_itemDetails == null)
            {
                UIDetails newDetails = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnDetails(
                    UIDetailsNames.Rune);

                if (newDetails != null)
                {
                    _itemDetails = newDetails as UIRuneDetails;
                    // Ownership is checked when the pointer enters, not taken from the last
                    // Refresh.
                    _itemDetails.Setup(Name, ProfileInfo.Rune.Contains(Name));
                    _itemDetails.anchoredPosition3D = rectTransform.anchoredPosition3D + DetailsPopupOffset;
                }
            }
        }

        protected void DespawnItemDetails()
        {
            if (_itemDetails != null)
            {
                // Clearing the field lets the next hover spawn a new popup.
                _itemDetails.CloseWithFailure();
                _itemDetails = null;
            }
        }
    }
}
