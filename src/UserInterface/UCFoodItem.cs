/*
 * Shows one food entry as an icon with an optional stage label, and opens a food detail panel
 * while the pointer hovers over it. Setup stores the food name and a cloned data record. The icon
 * and label are built from them at once, and later hovers build their details from that stored
 * name. Awake wires the hover callbacks, so a hover before Setup has no name to show. At most one
 * detail panel is tracked, and every pointer enter closes the previous panel before spawning a new
 * one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using TMPro;

using BeldeRen;

using ObmeRix.Data;
using ObmeRix.Resource;

namespace ObmeRix.UserInterface
{
    public class UCFoodItem : XBehaviour
    {
        public Image IconImage;

        public UISelectable Selectable;
        public TextMeshProUGUI DurationText;
        public Transform DetailPoint;


        private FoodNames _foodName;
        private FoodData _foodData;
        /// <summary>
        /// The detail panel currently open, or null. SpawnDetails sets it and DespawnDetails closes
        /// and clears it.
        /// </summary>
        private UIIngameFoodDetails _foodDetails;

        public override void AutoGetComponents()
        {
            Selectable = GetComponent<UISelectable>();
            IconImage = this.FindComponent<Image>("Icon Image");
            DurationText = GetComponentInChildren<TextMeshProUGUI>();
            DetailPoint = this.FindTransform("DetailPoint");
        }

        private void Awake()
        {
            Selectable.RegisterPointerEnterEvent(OnEnter);
            Selectable.RegisterPointerExitEvent(OnExit);
        }

        public void Setup(FoodNames foodName, int durationStage)
        {
            _foodName = foodName;
            _foodData = JsonDataManager.FindFoodDataClone(foodName);
            // The icon and label are only touched when the cloned data is valid. An unknown food
            // leaves whatever sprite and text were there before.
            if (_foodData.IsValid())
            {
                SetIconImage();
                SetDurationText(durationStage);
            }
        }

        private void OnEnter(PointerEventData pointerEventData)
        {
            DespawnDetails();
            SpawnDetails();
        }

        private void OnExit(PointerEventData pointerEventData)
        {
            DespawnDetails();
        }

        private void SetIconImage()
        {
            if (IconImage != null)
            {
                string spriteName = TSSpriteEx.GetSpriteName(_foodName);
                IconImage.SetSprite(spriteName);
            }
        }

        private void SetDurationText(int durationStage)
        {
            // The data's own DurationStage decides whether the label shows, but the number printed
            // is the caller's argument. For example, data stage 3 with argument 2 shows "2 STAGE",
            // while data stage 0 or 999 hides the label.
            if (_foodData.DurationStage > 0 && _foodData.DurationStage < 999)
            {
                DurationText.SetText(string.Format("{0} STAGE", durationStage));
                DurationText.SetActive(true);
            }
            else
            {
                DurationText.SetActive(false);
            }
        }


        private void SpawnDetails()
        {
            // The cast yields null when the spawned object is not a UIIngameFoodDetails, and then
            // no setup is done and nothing is tracked.
            _foodDetails = ResourcesManager.SpawnDetails(UIDetailsNames.IngameFood, DetailPoint) as UIIngameFoodDetails;
            if (_foodDetails != null)
            {
                _foodDetails.Setup(_foodName);
            }
        }

        protected void DespawnDetails()
        {
            if (_foodDetails != null)
            {
                _foodDetails.CloseWithFailure();
                _foodDetails = null;
            }
        }
    }
}
