/*
 * Shows an inventory item's tooltip panel and, in comparison mode, a second panel of the same
 * class for the item equipped in that slot. Each Setup variant loads ItemData by name, resets
 * every section through Clear, fills the sections from the base-class helpers, then starts
 * SetPositionProcess, which places the panel at the end of the frame and sets IsSetPosition.
 * ShowCompareItems starts a coroutine that waits for IsSetPosition, then spawns the companion with
 * IsEquipDetails set and this panel's height and position. The companion is kept in
 * _equipItemDetails until HideCompareItems or OnDespawn closes it, and Update toggles the range
 * and comparison views from input while LockInput is false.
 */
namespace ObmeRix.UserInterface
{
    using ObmeRix.Data;
    using ObmeRix.Setting;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using BeldeRen;
    using TMPro;

    public class UIInventoryItemDetails : UIItemDetails
    {
        /// <summary>
        /// True on the companion panel spawned by another panel's comparison view; such a panel
        /// shows the equip label instead of the add text, uses the side placement in
        /// SetPositionProcess, ignores the range button and never spawns a companion of its own.
        /// </summary>
        public bool IsEquipDetails = false;
        public bool IsTradeItem = false;

        public XCanvasGroup XCanvasGroup = null;
        public Image EquipTextBackground = null;
        public TextMeshProUGUI EquipText = null;
        public UIItemDetailsAdd AddButton = null;

        /// <summary>
        /// Companion panel showing the currently equipped item; this panel owns it and closes it
        /// through DespawnEquipItemDetails.
        /// </summary>
        private UIInventoryItemDetails _equipItemDetails = null;

        /// <summary>
        /// Whether the comparison view is on; set by each Setup and flipped by the comparison
        /// button in Update.
        /// </summary>
        private bool _comparisonMode = false;
        public Vector3 WorldOffset;
        public Vector3 ScreenOffset;
        public Vector3 Offset;

        /// <summary>
        /// Reassigned by each Setup and shifted once by WorldOffset, ScreenOffset and Offset in
        /// SetPositionProcess, so offsets do not pile up across setups.
        /// </summary>
        private Vector3 _targetPosition;
        /// <summary>
        /// Written by the parent panel with its own background height before it calls Setup on this
        /// companion; used to line the two panels up vertically.
        /// </summary>
        private float currentDetailsSizeDaltaY;
        private Camera _mainCamera;

        public bool CustomPosition { get; set; }

        public bool LockInput { get; set; } = false;

        /// <summary>
        /// Set once this panel's position is applied; the compare coroutine waits on it so the
        /// companion panel is placed from this panel's final position.
        /// </summary>
        private bool IsSetPosition = false;

        public override void AutoGetComponents()
        {
            XCanvasGroup = GetComponentInChildren<XCanvasGroup>();
            EquipTextBackground = this.FindComponent<Image>("Rect/Equip/Equip Background");
            EquipText = this.FindComponent<TextMeshProUGUI>("Rect/Equip/Equip Text");
            AddButton = GetComponentInChildren<UIItemDetailsAdd>();
        }

        public void Setup(VItem itemInfo, bool comparisonMode, Vector3 targetPosition)
        {
            if (XCanvasGroup != null)
            {
                XCanvasGroup.FadeIn(0.3f, 0f);
            }
            ItemInfo = itemInfo;
            // ItemData has to be loaded before Clear, which reads ItemData.Type to pick between
            // the equip label and the add text.
            ItemData = JsonDataManager.FindItemDataClone(itemInfo.Name);
            _targetPosition = targetPosition;
            _comparisonMode = comparisonMode;

            Clear();

            SetDetailsBoxImage(ItemInfo.Grade);
            SetItemImage(ItemInfo.Name);
            RefreshNameText(ItemInfo);
            SetGradeAndSubCategoryText(ItemInfo);
            RefreshRequiredLevel(ItemData.Type, ItemInfo.Level);
            RefreshRuneOptionText(ItemInfo);
            RefreshDescriptionText();
            RefreshSubDescriptionText(ItemInfo.Name);
            RefreshStats();

            // While input is locked the comparison state is left as it was; otherwise the
            // comparison view follows the comparisonMode argument.
            if (!LockInput)
            {
                if (_comparisonMode)
                {
                    ShowCompareItems();
                }
                else
                {
                    HideCompareItems();
                }
            }

            SetSellingPrice(ItemInfo.Level, ItemInfo.Grade);
            RefreshAvilableText();
            ResetOffset();
            RefreshShortcut(itemInfo);

            // Started after every section is filled; the coroutine reads the background size only
            // at the end of the frame.
            SetupPosition();
        }

        /// <summary>
        /// Shortcut-type variant: it shows no sub-description, refreshes stats only through
        /// HideStatRange, leaves the price section untouched, and applies the comparison view after
        /// positioning has started.
        /// </summary>
        public void Setup(VItem itemInfo, Vector3 targetPosition, ItemDetailsShortcutTypes shortcutType, bool comparisonMode = false)
        {
            if (XCanvasGroup != null)
            {
                XCanvasGroup.FadeIn(0.3f, 0f);
            }
            ItemInfo = itemInfo;
            ItemData = JsonDataManager.FindItemDataClone(itemInfo.Name);
            _targetPosition = targetPosition;
            _comparisonMode = comparisonMode;

            Clear();

            SetDetailsBoxImage(ItemInfo.Grade);
            SetItemImage(ItemInfo.Name);
            RefreshNameText(ItemInfo);
            SetGradeAndSubCategoryText(ItemInfo);
            RefreshRequiredLevel(ItemData.Type, ItemInfo.Level);
            RefreshRuneOptionText(ItemInfo);
            RefreshDescriptionText();

            // Also writes false into the shared ShowItemOptionRange setting, so the range display
            // is off for every panel, then refreshes stats.
            HideStatRange();
            HideCompareItems();
            RefreshAvilableText();

            ResetOffset();
            RefreshShortcut(ItemInfo, shortcutType);

            // Cleared here; SetPositionProcess marks the position as ready once it has run, so a
            // compare panel is spawned from this panel's placed position.
            IsSetPosition = false;
            SetupPosition();

            if (!LockInput)
            {
                if (_comparisonMode)
                {
                    ShowCompareItems();
                }
                else
                {
                    HideCompareItems();
                }
            }
        }

        /// <summary>
        /// Runbook variant: comparison is forced off, the rune section is refreshed with its range
        /// shown, and the price is hidden.
        /// </summary>
        public void SetupRunbook(VItem itemInfo, Vector3 targetPosition)
        {
            if (XCanvasGroup != null)
            {
                XCanvasGroup.FadeIn(0.3f, 0f);
            }
            ItemInfo = itemInfo;
            ItemData = JsonDataManager.FindItemDataClone(itemInfo.Name);
            _targetPosition = targetPosition;
            _comparisonMode = false;

            Clear();

            SetDetailsBoxImage(ItemInfo.Grade);
            SetItemImage(ItemInfo.Name);
            RefreshNameText(ItemInfo);
            SetGradeAndSubCategoryText(ItemInfo);
            RefreshRequiredLevel(ItemData.Type, ItemInfo.Level);
            RefreshRuneOptionText(ItemInfo, true);
            RefreshDescriptionText();
            RefreshSubDescriptionText(ItemInfo.Name);
            RefreshStats();

            if (!LockInput)
            {
                HideCompareItems();
            }

            ResetSellingPrice();
            RefreshAvilableText();
            ResetOffset();
            RefreshShortcut(itemInfo);

            SetupPosition();
        }

        /// <summary>
        /// The VItem overloads skip a null item, while the type-only overload always forwards the
        /// current ItemInfo to AddButton.
        /// </summary>
        public override void RefreshShortcut(VItem itemInfo)
        {
            if (itemInfo != null)
            {
                AddButton.RefreshShortcut(itemInfo);
            }
        }

        public override void RefreshShortcut(ItemDetailsShortcutTypes shortcutType)
        {
            AddButton.RefreshShortcut(ItemInfo, shortcutType);
        }

        public override void RefreshShortcut(VItem itemInfo, ItemDetailsShortcutTypes shortcutType)
        {
            if (itemInfo != null)
            {
                AddButton.RefreshShortcut(itemInfo, shortcutType);
            }
        }

        /// <summary>
        /// The range button flips the global ShowItemOptionRange setting, so every open panel uses
        /// the new value on its next stat refresh; the companion panel leaves the setting alone.
        /// </summary>
        public void Update()
        {
            // A locked panel ignores both the range and the comparison button.
            if (LockInput)
                return;

            if (Singleton<TSInputManager>.Instance.RangeButton.CheckState(ButtonStates.ButtonDown))
            {
                // Only a non-companion panel showing an Equipment item above Normal grade reacts;
                // the press flips the shared setting rather than a per-panel flag.
                if (!IsEquipDetails && CheckRangeLogic())
                {
                    if (Singleton<GameSetting>.Instance.Play.ShowItemOptionRange)
                    {
                        HideStatRange();
                    }
                    else
                    {
                        ShowStatRange();
                    }

                    if (ItemInfo.Grade == GradeNames.Normal)
                    {
                        SetFixedPosition();
                    }
                }
            }
            // Turning comparison on spawns a companion only when a different item is equipped in
            // the slot; turning it off closes any companion.
            if (Singleton<TSInputManager>.Instance.ComparisonButton.CheckState(ButtonStates.ButtonDown))
            {
                if (_comparisonMode)
                {
                    _comparisonMode = false;
                    HideCompareItems();
                }
                else
                {
                    _comparisonMode = true;
                    ShowCompareItems();
                }
            }
        }

        /// <summary>
        /// 희귀 이상 & Equipment
        /// </summary>
        /// <returns></returns>
        private bool CheckRangeLogic()
        {
            // Example: an Equipment item of Normal grade returns false, as does any non-equipment
            // item whatever its grade.
            if (ItemData.Type != ItemTypes.Equipment)
                return false;

            if (ItemInfo.Grade == GradeNames.Normal)
                return false;

            return true;
        }

        public override void OnDespawn()
        {
            // Closes the companion first, then clears the per-use flags so the next use starts
            // unlocked, unpositioned and not marked as a companion.
            base.OnDespawn();

            DespawnEquipItemDetails();
            IsEquipDetails = false;
            IsTradeItem = false;
            LockInput = false;
            CustomPosition = false;
            IsSetPosition = false;
        }

        public void Clear()
        {
            EquipTextBackground.SetActive(false);
            NameText.SetActive(false);
            GradeAndSubCategoryText.SetActive(false);
            ItemLevelText.SetActive(false);
            EquipText.SetActive(false);

            BaseStats.Clear();

            Description.SetActive(true);
            Description.Clear();

            CategoryDescription.SetActive(true);
            CategoryDescription.Clear();

            if (SubDescription != null)
            {
                SubDescription.SetActive(true);
                SubDescription.Clear();
            }

            SubStats.Clear();

            RuneStat.SetActive(true);
            RuneStat.Clear();

            AddButton.Clear();
            AddButton.HideText();

            // ETC items show neither the equip label nor the add text; other items show the label
            // on a companion panel and the add text otherwise.
            if (ItemData.Type != ItemTypes.ETC)
            {
                if (IsEquipDetails)
                {
                    EquipTextBackground.SetActive(true);
                    EquipText.SetActive(true);
                }
                else
                {
                    AddButton.ShowText();
                }
            }

            AvailableClassText.SetActive(false);

            // Parks the rect at x 8000; SetPositionProcess writes the real position at the end of
            // the frame.
            rectTransform.anchoredPosition3D = new Vector3(8000f, 0f);
        }

        private void ResetOffset()
        {
            Offset = Vector3.zero;
        }

        // 위치 설정
        private void SetupPosition()
        {
            StartXCoroutine(SetPositionProcess());
        }

        // 위치 설정 프로세스
        private IEnumerator SetPositionProcess()
        {
            // Waiting for the end of the frame means the sizes read below are taken after this
            // frame's layout has been applied.
            yield return new WaitForEndOfFrame();

            if (this._mainCamera == null)
            {
                this._mainCamera = Camera.main;
            }

            // Example: a background 300 wide gives offsetX -200, moving the panel left of its
            // target by two thirds of its width.
            float offsetX = -((BackgroundImage.rectTransform.sizeDelta.x) / 1.5f);
            Offset = new Vector3(offsetX, 0f, 0f);
            _targetPosition += WorldOffset;
            _targetPosition += ScreenOffset + Offset;
            anchoredPosition3D = _targetPosition;

            // With CustomPosition set the panel stays at the offset target with no edge or side
            // correction.
            if (!CustomPosition)
            {
                if (!IsEquipDetails)
                {
                    SetFixedPosition();
                }
                else
                {
                    // The companion moves by half the height difference. Example: parent height
                    // 500, own height 400 and PointOffset.y 0 give defY 400 and distanceY +50; a
                    // parent of 300 gives -50; equal heights leave 0.
                    float defY = BackgroundImage.rectTransform.sizeDelta.y + PointOffset.y;
                    float distanceY = 0f;

                    if ((currentDetailsSizeDaltaY - defY) > 0f)
                    {
                        distanceY = (currentDetailsSizeDaltaY - defY) / 2f;
                    }
                    else if ((currentDetailsSizeDaltaY - defY) < 0f)
                    {
                        distanceY = -(defY - currentDetailsSizeDaltaY) / 2f;
                    }

                    // A target left of x 600 puts the companion 570 to the right, otherwise 130 to
                    // the left.
                    if (anchoredPosition3D.x < 600f)
                    {
                        anchoredPosition3D += new Vector3(570f, distanceY, 0f);
                    }
                    else
                    {
                        anchoredPosition3D += new Vector3(-130f, distanceY, 0f);
                    }
                }
            }

            // Set last so the compare coroutine sees the final position.
            IsSetPosition = true;
        }

        // 상세 정보 위치를 조정합니다.
        private void SetFixedPosition()
        {
            // Half of the panel height plus PointOffset.y, used as the margin the panel must keep
            // from the limits checked below.
            float offsetY = ((BackgroundImage.rectTransform.sizeDelta.y + PointOffset.y) * 0.5f);
            float additiveY = 0f;

            // Show Range Logic (Vertical)
            if (Singleton<GameSetting>.Instance.Play.ShowItemOptionRange)
            {
                // Adds 10 units of lift when the range view is on.
                additiveY += 10f;
            }

            // 캔버스 위 부분을 벗어나지 않도록 위치 보정.
            if (rectTransform.anchoredPosition3D.y < 540f)
            {
                // Example with offsetY 200 and no range view: y 150 gives offSet 50 and moves up
                // 250; y 300 gives stdY 80, at most 201, so it moves up 120; y 450 gives stdY 230
                // and stays.
                if (rectTransform.anchoredPosition3D.y <= 200f)
                {
                    float offSet = 200f - rectTransform.anchoredPosition3D.y;
                    float upY = (offsetY) + offSet + additiveY;
                    anchoredPosition3D += new Vector3(0f, upY);
                }
                else
                {
                    float stdY = rectTransform.anchoredPosition3D.y - 220f;

                    if (stdY <= offsetY + 1f)
                    {
                        float upY = offsetY - stdY + additiveY;
                        anchoredPosition3D += new Vector3(0f, upY);
                    }
                }
            }
            else
            {
                // Example with offsetY 200: y 800 gives stdY 1000 and moves down 50; y 600 gives
                // 800 and stays.
                float stdY = rectTransform.anchoredPosition3D.y + offsetY;
                if (stdY > 950f)
                {
                    float downY = stdY - 950f;
                    anchoredPosition3D -= new Vector3(0f, downY);
                }
            }

            IsSetPosition = true;
        }

        private void ShowStatRange()
        {
            Singleton<GameSetting>.Instance.Play.ShowItemOptionRange = true;
            RefreshStats();
        }

        private void HideStatRange()
        {
            Singleton<GameSetting>.Instance.Play.ShowItemOptionRange = false;
            RefreshStats();
        }

        private void ShowCompareItems()
        {
            // The shared compare flag is set before any check, so it stays true even when no
            // companion is spawned.
            Singleton<GameSetting>.Instance.Play.ShowItemOptionCompare = true;

            if ((ItemInfo == null) || (ItemInfo.Name == ItemNames.None))
            {
                Log.Warning(LogTags.UI_Inventory, "아이템의 옵션을 비교할 수 없습니다. 아이템 정보(VItem)를 찾을 수 없습니다.");
                return;
            }

            ItemData itemData = JsonDataManager.FindItemDataClone(ItemInfo.Name);
            if (!DataValidator.IsValid(itemData))
            {
                Log.Warning(LogTags.UI_Inventory, "아이템의 옵션을 비교할 수 없습니다. 아이템 데이터(ItemData)를 찾을 수 없습니다.");
                return;
            }

            if (ProfileInfo == null)
                return;

            if (ProfileInfo.Inventory == null)
                return;

            // Compares with whatever is equipped in the item's first listed slot; when that is
            // this very item the SIDs match and no companion appears.
            VItem compareInfo = ProfileInfo.Inventory.FindEquiped(itemData.EquipmentSlotTypes[0]);
            if ((compareInfo != null) && (compareInfo.SID != ItemInfo.SID))
            {
                AddButton.CompareItems.SetActive(true);
                AddButton.CompareItems.Show(compareInfo, ItemInfo);
                StartXCoroutine(SpawnEquipItemDetailsProcess(compareInfo));
            }
        }

        private IEnumerator SpawnEquipItemDetailsProcess(VItem itemData)
        {
            // A companion never spawns a companion of its own.
            if (!IsEquipDetails)
            {
                // Waits for this panel's placement so the companion is anchored on its final
                // position.
                yield return new WaitUntil(() => { return IsSetPosition; });

                UIDetails uiDetails = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnDetails(UIDetailsNames.InventoryItem);
                if (uiDetails != null)
                {
                    _equipItemDetails = uiDetails as UIInventoryItemDetails;
                    _equipItemDetails.IsEquipDetails = true;
                    // Handed over before Setup so the companion's SetPositionProcess can centre it
                    // against this panel's height.
                    _equipItemDetails.currentDetailsSizeDaltaY = BackgroundImage.rectTransform.sizeDelta.y;
                    _equipItemDetails.Setup(itemData, false, rectTransform.anchoredPosition3D);
                }
            }
        }

        private void DespawnEquipItemDetails()
        {
            if (_equipItemDetails != null)
            {
                // Closing and dropping the reference makes repeated calls do nothing.
                _equipItemDetails.CloseWithFailure();
                _equipItemDetails = null;
            }
        }

        private void HideCompareItems()
        {
            // Clearing the shared flag and closing the companion happen together, so turning
            // comparison off leaves no companion panel open.
            Singleton<GameSetting>.Instance.Play.ShowItemOptionCompare = false;
            AddButton.CompareItems.Hide();

            DespawnEquipItemDetails();
        }

    }
}
