/*
 * Shows one elixir's icon in game and, while it is hovered, a details panel spawned at
 * DetailPoint. Setup stores the elixir name and data and sets the icon. The pointer handlers
 * registered in Awake open and close the panel.
 */
using ObmeRix.Data;
using ObmeRix.Resource;

using BeldeRen;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// 유저 인터페이스 - 인게임 비약
    /// </summary>
    public class UCElixirItem : XBehaviour
    {
        public Image IconImage;
        public UISelectable Selectable;
        public Transform DetailPoint;

        ElixirNames _elixirName;
        ElixirData _elixirData;
        UIIngameElixirDetails _elixirDetails;

        public override void AutoGetComponents()
        {
            Selectable = GetComponent<UISelectable>();
            IconImage = this.FindComponent<Image>("Icon Image");
            DetailPoint = this.FindTransform("DetailPoint");
        }

        void Awake()
        {
            // Selectable must already be assigned when Awake runs, since it is dereferenced here
            // without a check.
            Selectable.RegisterPointerEnterEvent(OnEnter);
            Selectable.RegisterPointerExitEvent(OnExit);
        }

        public void Setup(ElixirNames elixirName)
        {
            _elixirName = elixirName;
            _elixirData = JsonDataManager.FindElixirDataClone(elixirName);

            SetIconImage();
        }

        void OnEnter(PointerEventData pointerEventData)
        {
            // Closing before spawning keeps at most one panel per item when enter fires
            // repeatedly.
            DespawnDetails();
            SpawnDetails();
        }

        void OnExit(PointerEventData pointerEventData)
        {
            DespawnDetails();
        }

        void SetIconImage()
        {
            if (IconImage != null)
            {
                IconImage.SetSprite(_elixirName.GetSpriteName(), true);
            }
        }

        void SpawnDetails()
        {
            // If the spawned object is not a UIIngameElixirDetails, the as cast yields null and
            // Setup is skipped.
            _elixirDetails = ResourcesManager.SpawnDetails(UIDetailsNames.IngameElixir, DetailPoint) as UIIngameElixirDetails;
            if (_elixirDetails != null)
            {
                _elixirDetails.Setup(_elixirName);
            }
        }

        protected void DespawnDetails()
        {
            if (_elixirDetails != null)
            {
                _elixirDetails.CloseWithFailure();
                // Clearing the reference stops a later exit from closing the same panel twice.
                _elixirDetails = null;
            }
        }

    }
}
