/*
 * One free prayer offered by a SellingPrayerGroup. Setup takes prayer data and maps its name to an
 * item. It then reuses the inventory item of that name or builds a new prayer item for the first
 * empty quest slot, and picks the sprite from the synergy. Operating tries to obtain the prayer:
 * an owned item gains a level, and a new one is added only if the inventory accepts it. On success
 * the synergy count rises, the group hides the other offers, and the registered prayer candidates
 * are cleared before the game is saved.
 */
namespace ObmeRix
{
    using ObmeRix.Data;
    using ObmeRix.UserInterface;
    using BeldeRen;
    using UnityEngine;

    public class PrayerObject : SellingItemObject
    {
        public SellingPrayerGroup Group;
        public SpriteRenderer PrayersRenderer;

        private ItemNames _itemName;
        private VItem _itemInfo;
        /// <summary>
        /// True when _itemInfo came from the inventory and false when it was newly created. Obtain
        /// branches on this flag.
        /// </summary>
        private bool _isItemLoaded;
        /// <summary>
        /// Reset at the start of each Obtain, so it describes only the latest attempt.
        /// </summary>
        private bool _isObtained;

        private PrayersData _prayersData;

        #region XBehaviour

        public override void AutoGetComponents()
        {
            Group = this.FindFirstParentComponent<SellingPrayerGroup>();
            PrayersRenderer = GetComponentInChildren<SpriteRenderer>();
            UIDetailPoint = this.FindComponent<Transform>("#Point/UIDetailsPoint");
        }

        #endregion XBehaviour

        public void Setup(PrayersData prayersData)
        {
            // Invalid data leaves the object without prayer data, item or sprite.
            if (prayersData.IsValid())
            {
                _prayersData = prayersData;

                // The prayer name is converted to ItemNames through its string form, so a prayer
                // and its item are matched by name.
                _itemName = _prayersData.Name.ToString().ConvertTo<ItemNames>();
                if (!TryLoadItemInfo())
                {
                    CreateItemInfo();
                }

                SetSprite();
            }
        }

        private bool TryLoadItemInfo()
        {
            _itemInfo = ProfileInfo.Inventory.FindItem(_itemName);
            _isItemLoaded = _itemInfo != null;
            return _isItemLoaded;
        }

        private void CreateItemInfo()
        {
            // The new item gets the first empty quest slot index at setup time, before the player
            // has taken it.
            int emptySlotIndex = ProfileInfo.Inventory.GetEmptySlotIndex(ToggleSlotTypes.Quest);
            _itemInfo = Data.Game.VItemGenerator.CreatePrayer(_itemName, emptySlotIndex);
        }

        public override void Select()
        {
            base.Select();

            SpawnDetails();
        }

        public override void Deselect()
        {
            base.Deselect();

            DespawnDetails();
        }

        public override void Deactivate()
        {
            base.Deactivate();

            DeactivateRenderer();
        }

        public override void Operate()
        {
            base.Operate();

            Obtain();
            // A failed obtain leaves this offer and the other offers as they are.
            if (!_isObtained)
            {
                return;
            }
            Group?.Deactivate(this);

            // The item name is computed again from the data. A non-zero result clears all
            // registered prayer candidates and saves.
            if (_prayersData.Name.ToString().ConvertTo<ItemNames>() != 0)
            {
                CharacterInfo.ItemCandidates.UnregisterAllPrayers();
                GameApp.Instance.SaveGameData();
            }
        }

        private void SetSprite()
        {
            if (Renderer != null)
            {
                string spriteName = TSSpriteEx.GetSpriteName(_prayersData.Synergy);
                // The sprite is chosen from the prayer's synergy, not its name.
                TSSpriteRendererEx.TrySetSprite(Renderer, spriteName);
            }
        }

        private void Obtain()
        {
            _isObtained = false;
            if (_itemInfo == null)
            {
                Log.Warning("보상으로 얻는 유물 조화 기도({0}, {1})의 아이템 정보를 불러오지도, 생성하지도 못했습니다.", _prayersData.Name.GetString(), _itemName.ToLogString());
                return;
            }

            Log.Info(LogTags.Prayers, "{0} 유물 조화 기도를 획득합니다.", _prayersData.Name.GetString());
            // An owned item gains one level with no inventory change. A new item is first checked
            // with TryTakeItem and is taken only if that succeeds. Both success paths add one
            // synergy count and then call OnOperate.
            if (_isItemLoaded)
            {
                _itemInfo.AddLevel(1);
                _isObtained = true;
                CharacterInfo.Relic.AddSynergyCount(_prayersData.Synergy);
                OnOperate();
            }
            else
            {
                bool isObtainSuccess = UIInventoryHandler.TryTakeItem(_itemInfo.Name);
                if (isObtainSuccess)
                {
                    UIInventoryHandler.TakeItem(_itemInfo);
                    _isObtained = true;
                    CharacterInfo.Relic.AddSynergyCount(_prayersData.Synergy);
                    OnOperate();
                }
            }
        }

        #region SellingItemObject

        /// <summary>
        /// Candidates come from the group through Setup, so nothing is picked here.
        /// </summary>
        protected override void PickAndSetCandidates()
        {
            // nothing
        }

        protected override void UnregisterSaveData()
        {
            // nothing
        }

        protected override void SpawnDetails()
        {
            // Any existing panel is despawned before a new one is spawned at UIDetailPoint.
            DespawnDetails();

            _details = Resource.ResourcesManager.SpawnIngameDetails(UIDetailsNames.IngamePrayers, UIDetailPoint);
            if (_details != null)
            {
                // If the spawned details are not a UIPrayersDetails, they stay spawned but
                // unconfigured.
                UIPrayersDetails prayersDetails = _details as UIPrayersDetails;
                if (prayersDetails != null)
                {
                    prayersDetails.Setup(_prayersData, true);
                }
            }
        }

        public override void RefreshPrice()
        {
            // Prayers are free: no currency, a price of zero and no price UI.
            CurrencyName = CurrencyNames.None;
            Price = 0;

            UsePriceUI = false;
        }

        #endregion SellingItemObject
    }
}
