/*
 * Offers one food item for sale at a camp, shown only when the optional condition quest is
 * completed. Activation reuses the food stored in the character's item candidates. Otherwise it
 * picks one through the selected character's recipe, passing the previous pick, and registers it.
 * A reroll arrives as a global event carrying its price. It runs only when DeterminReroll
 * approves, and then also raises the food reroll count. Buying logs in Operate. OnOperate then
 * grants the food, drops the stored candidate, saves, heals the player by the food's HealRate
 * share of max life and locks the object.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using Sirenix.OdinInspector;

namespace ObmeRix.UserInterface {
    public class SellingFood : SellingItemObject {
        [TitleGroup("Quest", order: 4)]
        public QuestNames ConditionQuestName;
        /// <summary>
        /// String form of ConditionQuestName. OnValidate converts it back into the enum, and
        /// AutoSetting refreshes it from the enum.
        /// </summary>
        public string ConditionQuestNameString;

        private FoodData _foodData;
        /// <summary>
        /// Previous pick, passed to PickFood. It is assigned before Setup, so it holds the pick
        /// even when that food's data is missing.
        /// </summary>
        private FoodNames _lastFoodName;

        public override void AutoGetComponents() {
            UIDetailPoint = this.FindComponent<Transform>("#Point/UIDetailPoint");
        }

        public override void AutoSetting() {
            if (ConditionQuestName != QuestNames.None) {
                ConditionQuestNameString = ConditionQuestName.ToString();
            }
        }

        protected override void OnValidate() {
            base.OnValidate();
            TSEnumEx.ConvertTo(ref ConditionQuestName, ConditionQuestNameString);
        }

        protected override void RegisterGlobalEvent() {
            base.RegisterGlobalEvent();

            GlobalEvent<int>.Register(GlobalEventType.NPC_INTERACTION_FOOD_REROLL, OnReroll);
        }

        protected override void UnregisterGlobalEvent() {
            base.UnregisterGlobalEvent();

            GlobalEvent<int>.Unregister(GlobalEventType.NPC_INTERACTION_FOOD_REROLL, OnReroll);
        }

        private void OnReroll(int rerollPrice) {
            // The reroll count is raised only when DeterminReroll approves the request.
            if (DeterminReroll(rerollPrice)) {
                Reroll(rerollPrice);
                Log.Info(LogTags.Sell,
                    string.Format("요리({0}, {1})를 갱신합니다.",
                        StringGetter.GetString(_foodData.Name), _foodData.Name));

                CharacterInfo.ItemCandidates.AddFoodRerollCount();
            }
        }

        /// <summary>
        /// Returns true when no quest condition is configured, or when that quest is completed.
        /// </summary>
        protected bool IsCompletedQuest() {
            if (ConditionQuestName != QuestNames.None) {
                if (!ProfileInfo.Quest.IsCompleted(ConditionQuestName)) {
                    return false;
                }
            }

            return true;
        }

        public override bool DetermineActivate() {
            if (!IsCompletedQuest()) {
                return false;
            }

            return base.DetermineActivate();
        }

        public override void Activate() {
            base.Activate();

            // A stored candidate takes priority. A fresh random pick happens only when nothing is
            // stored.
            if (!TryLoadCandidates())
                PickAndSetCandidates();
        }

        private bool TryLoadCandidates() {
            if (CharacterInfo.ItemCandidates.ContainsFoodForSale()) {
                // Only the first stored name is read.
                var foodName = CharacterInfo.ItemCandidates.FoodForSale.FindNameAt<FoodNames>(0);
                Log.Info(LogTags.Sell,
                    string.Format("캠프에 판매하는 요리가 설정되어있습니다. 요리({0}, {1})를 불러옵니다.",
                        StringGetter.GetString(foodName), foodName));

                Setup(foodName);
                return true;
            }

            return false;
        }

        protected override void PickAndSetCandidates() {
            var character = ProfileInfo.GetSelectedCharacter();

            if (character != null) {
                _lastFoodName = character.Recipe.PickFood(RerollNPC.NPCName, _lastFoodName);
                Log.Info(LogTags.Sell,
                    string.Format("캠프에 판매하는 요리를 무작위로 선정합니다. 요리({0}, {1}).",
                        StringGetter.GetString(_lastFoodName), _lastFoodName));

                Setup(_lastFoodName);
                // Registered even when Setup locked the object because the food's data was
                // missing.
                CharacterInfo.ItemCandidates.RegisterFoodForSale(_lastFoodName);
            }
        }

        private void Setup(FoodNames foodName) {
            // A locked object, for example one already bought, is reopened so the new offer can be
            // used again.
            if (IsLocked) {
                IsOperated = false;
                Unlock();
            }

            PlaySpawnTriggerAnimation();

            _foodData = JsonDataManager.FindFoodDataClone(foodName);
            if (_foodData.IsValid()) {
                SetSprite();
                RefreshPrice();
            } else {
                Log.Warning(LogTags.Sell, string.Format("요리({0})의 데이터를 찾을 수 없습니다.", foodName));

                Lock();
            }
        }

        private void SetSprite() {
            if (_foodData.IsValid() &&
                Renderer != null) {
                string spriteName = _foodData.Name.GetSpriteName();
                if (TSSpriteRendererEx.TrySetSprite(Renderer, spriteName)) {
                    PlaySpawnAnimation();
                } else {
                    Log.Warning(LogTags.Sell, string.Format("요리({0})의 스프라이트({1})를 찾을 수 없습니다.", _foodData.Name, spriteName));
                }
            }
        }

        protected override void UnregisterSaveData() {
            // Clearing the stored food makes the next activation pick a new item.
            CharacterInfo.ItemCandidates.ClearFoodForSale();
        }

        public override void Operate() {
            base.Operate();

            Log.Info(LogTags.Sell,
                string.Format("요리({0}, {1})를 구매합니다.",
                    StringGetter.GetString(_foodData.Name), _foodData.Name));
        }

        protected override void OnOperate() {
            base.OnOperate();

            // Price is the value SetPrice received from the food data in RefreshPrice.
            CharacterInfo.Food.AddFood(_foodData, Price);
            CharacterInfo.ItemCandidates.UnregisterFoodForSale();
            // Saves right after the candidate is unregistered, so the bought food is not offered
            // again on load.
            GameApp.Instance.SaveGameData();

            HealPlayer();
            Lock();
        }

        private void HealPlayer() {
            if (Singleton<CharacterManager>.Instance.Player != null) {
                // Worked example: MaxLife 125 and HealRate 0.3 give 37.5, which rounds to the even
                // 38. MaxLife 120 and HealRate 0.25 give exactly 30.
                var heal = Mathf.RoundToInt(Singleton<CharacterManager>.Instance.Player.MaxLife * _foodData.HealRate);
                Singleton<CharacterManager>.Instance.Player.MyVital.Heal(heal);
            }
        }

        protected override void SpawnDetails() {
            DespawnDetails();

            if (_foodData.IsValid()) {
                _details = ResourcesManager.SpawnIngameDetails(UIDetailsNames.IngameFood, UIDetailPoint);
                if (_details != null) {
                    var foodDetails = _details as UIIngameFoodDetails;
                    // The cast result is checked, because the spawned details may be of another
                    // type.
                    if (foodDetails != null) {
                        foodDetails.Setup(_foodData.Name);
                    }
                }
            }
        }

        public override void RefreshPrice() {
            if (_foodData.IsValid()) {
                SetPrice(_foodData.Currency, _foodData.Price);
                Log.Info(LogTags.Sell,
                    string.Format("요리({0}, {1})의 가격({2})을 설정합니다.",
                        StringGetter.GetString(_foodData.Name), _foodData.Name, Price.ToSelectString()));
            }
        }
    }
}
