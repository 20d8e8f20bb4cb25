using BeldeRen;
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.UserInterface;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P18: the Potion1 input drinks the equipped potion, which heals and uses one charge; food
    /// bought from a known recipe of the camp's cook lasts its stages; an elixir bought after
    /// another replaces it.
    /// </summary>
    public class PotionFoodElixirTests : TradeTest
    {
        [Test]
        public void Potion1Input_DrinksPotion_HealsAndUsesOneCharge_CraftingUpgradesIt()
        {
            StartProfile();
            PlayerCharacter player = SpawnPlayer();
            Engine.Frames(2);
            float maxLife = player.MaxLife;
            Assert.Greater(maxLife, 0f);
            player.MyVital.Life.SetCurrentValueByPercentage(0.5f);
            int charges = Profile.Potion.Potion1Count;

            ReInput.players.GetPlayer(0).PressButton("Potion1");
            Engine.RunFor(2.5f);

            // CrackedHealingPotion: 20 at once, then 10% of max life over 2 seconds, healed in
            // half-second chunks that PlayerVital rounds one by one.
            Assert.AreEqual(charges - 1, Profile.Potion.Potion1Count);
            Assert.AreEqual(Mathf.Min(maxLife, maxLife * 0.6f + 20f), player.CurrentLife, 2f);

            // Without a charge the drink is refused with the character's line (its prefab is not
            // written here, so the line's text is what shows).
            Profile.Potion.Potion1Count = 0;
            float life = player.CurrentLife;
            ReInput.players.GetPlayer(0).PressButton("Potion1");
            Engine.RunFor(1f);
            Assert.AreEqual(life, player.CurrentLife);
            Assert.IsNotEmpty(SoliloquyTypes.LackOfPotion.GetString());

            // At Monaxen's crafting table, holding the gauge spends the upgrade price in magic
            // stones on the next potion, which comes full. The camp's player, who can interact,
            // takes the drinking player's place.
            Object.Destroy(player.gameObject);
            Profile.Currency.Add(CurrencyNames.MagicStone, 50);
            UIPotionCraftingPopup crafting = OpenThroughNPC(NPCNames.Monaxen, BuildPotionCrafting());
            PointerEventData press = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
            ExecuteEvents.Execute(crafting.GaugeGruop.GagugeButton.gameObject, press, ExecuteEvents.pointerDownHandler);
            Engine.RunFor(3f);

            Assert.AreEqual(PotionNames.LowQualityHealingPotion, Profile.Potion.Potion1Name);
            Assert.AreEqual(4, Profile.Potion.Potion1Count);
            Assert.AreEqual(0, Profile.Currency.Find(CurrencyNames.MagicStone));

            // Held on with stones to spare, it pays each next price (100 to 450) up to the last
            // potion, which comes full from its row.
            Profile.Currency.Add(CurrencyNames.MagicStone, 3000);
            Engine.RunFor(10f);

            Assert.AreEqual(PotionNames.PerfectHealingPotion, Profile.Potion.Potion1Name);
            Assert.AreEqual(JsonDataManager.FindPotionDataClone(PotionNames.PerfectHealingPotion).MaxCount, Profile.Potion.Potion1Count);
            Assert.AreEqual(3000 - 2200, Profile.Currency.Find(CurrencyNames.MagicStone));
            Assert.AreEqual("10/10", crafting.PotionInfo.LevelValueText.text);
        }

        [Test]
        public void Potion1Input_AfterTheLastChargeIsDrunkAndRefilled_DrinksAgain()
        {
            StartProfile();
            PlayerCharacter player = SpawnPlayer();
            Engine.Frames(2);

            // Every charge is drunk, each after the heal of the one before has run out.
            int charges = Profile.Potion.Potion1Count;
            for (int i = 0; i < charges; i++)
            {
                player.MyVital.Life.SetCurrentValueByPercentage(0.5f);
                ReInput.players.GetPlayer(0).PressButton("Potion1");
                Engine.RunFor(2.5f);
            }
            Assert.AreEqual(0, Profile.Potion.Potion1Count);

            // Refilled (as the FillUpPotionCount stat does), the next press drinks again.
            Profile.Potion.FillUpPotion1();
            player.MyVital.Life.SetCurrentValueByPercentage(0.5f);
            float life = player.CurrentLife;
            ReInput.players.GetPlayer(0).PressButton("Potion1");
            Engine.RunFor(2.5f);

            Assert.AreEqual(charges - 1, Profile.Potion.Potion1Count);
            Assert.Greater(player.CurrentLife, life);
        }

        [Test]
        public void FoodFromKnownRecipe_LastsItsStages_ElixirReplacesTheHeldOne()
        {
            StartProfile();
            PlayerCharacter player = SpawnPlayer();
            Profile.Currency.Add(CurrencyNames.Gold, 200);

            // The cook Bertio knows the ten dishes of the recipes every character knows and offers
            // one of them; it lasts its stages.
            NPC cook = BuildInteractionObject<NPC>("Bertio");
            cook.NPCName = NPCNames.Bertio;
            cook.Initialization();
            SellingFood food = BuildInteractionObject<SellingFood>("SellingFood");
            food.RerollNPC = cook;
            food.Initialization();
            Engine.Frame();

            FoodData dish = JsonDataManager.FindFoodDataClone(Character.ItemCandidates.FoodForSale.FindNameAt<FoodNames>(0));
            float[] before = System.Array.ConvertAll(dish.Stats, player.Stat.FindValue);
            Assert.AreEqual(dish.Price, food.Price);
            Assert.IsTrue(food.TryOperate());
            food.Operate();

            int gold = 200 - dish.Price;
            Assert.AreEqual(gold, Profile.Currency.Find(CurrencyNames.Gold));
            Assert.AreEqual(dish.DurationStage, Character.Food.GetDurationStage(dish.Name));
            for (int i = 0; i < dish.Stats.Length; i++)
            {
                Assert.AreEqual(before[i] + dish.StatValues[i], player.Stat.FindValue(dish.Stats[i]), 0.001f);
            }

            // Each cleared battle stage counts one stage down.
            for (int i = 0; i < dish.DurationStage; i++)
            {
                Character.Food.RefreshDurationStage();
            }
            Assert.IsNull(Character.Food.EatingFood);

            // Talking to Bertio charges his price (5 gold) and the stand offers another dish.
            Assert.IsTrue(cook.TryOperate());
            cook.Operate();
            gold -= 5;
            Assert.AreEqual(gold, Profile.Currency.Find(CurrencyNames.Gold));
            Assert.AreNotEqual(dish.Name, Character.ItemCandidates.FoodForSale.FindNameAt<FoodNames>(0));
            Assert.IsTrue(food.TryOperate());

            // The alchemist Lippa sells one of his eight elixirs at a time; a reroll shows another,
            // whose stats take the place of the held one's.
            NPC alchemist = BuildInteractionObject<NPC>("Lippa");
            alchemist.NPCName = NPCNames.Lippa;
            alchemist.Initialization();
            ElixirForSale elixir = BuildInteractionObject<ElixirForSale>("ElixirForSale");
            elixir.RerollNPC = alchemist;
            elixir.Initialization();
            Engine.Frame();

            Assert.IsTrue(elixir.TryOperate());
            elixir.Operate();
            ElixirData first = JsonDataManager.FindElixirDataClone(Character.Elixir.EatingElixir.Name);
            GlobalEvent<int>.Send(GlobalEventType.NPC_INTERACTION_ELIXIR_REROLL, 5);
            ElixirData second = JsonDataManager.FindElixirDataClone(Character.ItemCandidates.ElixirForSale.FindNameAt<ElixirNames>(0));
            StatNames[] stats = { first.Stats[0], second.Stats[0] };
            float[] held = System.Array.ConvertAll(stats, stat => player.Stat.FindValue(stat) - ValueOf(first, stat));
            Assert.IsTrue(elixir.TryOperate());
            elixir.Operate();

            Assert.AreNotEqual(first.Name, second.Name);
            Assert.AreEqual(second.Name, Character.Elixir.EatingElixir.Name);
            Assert.AreEqual(gold - first.Price - 5 - second.Price, Profile.Currency.Find(CurrencyNames.Gold));
            for (int i = 0; i < stats.Length; i++)
            {
                Assert.AreEqual(held[i] + ValueOf(second, stats[i]), player.Stat.FindValue(stats[i]), 0.001f);
            }
        }

        /// <summary> The elixir's value for the stat, 0 when it gives none. </summary>
        private static float ValueOf(ElixirData elixir, StatNames stat)
        {
            int index = System.Array.IndexOf(elixir.Stats, stat);
            return index < 0 ? 0f : elixir.StatValues[index];
        }

        /// <summary>
        /// What a character took stays on it: the next stage's player and the player after continue
        /// get the soul gems' (3 x 5), elixir's (5), food's (3) and relic's (5) Strength once, and the
        /// essence's skill keeps its level.
        /// </summary>
        [Test]
        public void NewPlayerAfterStageChangeAndContinue_GetsTheTakenEffectsOnce()
        {
            StartProfile();
            PlayerCharacter player = SpawnPlayer();
            float strength = player.Stat.FindValue(StatNames.Strength);
            for (int i = 0; i < 3; i++)
            {
                Character.SoulGem.Register(SoulGemNames.StrengthSoulGem);
            }
            Character.Elixir.AddElixir(JsonDataManager.FindElixirDataClone(ElixirNames.ElixirOfWill));
            Character.Food.AddFood(JsonDataManager.FindFoodDataClone(FoodNames.MeatSkewer));
            Character.Essence.AddEssence(EssenceNames.UpliftingFlower);
            Assert.IsTrue(Singleton<RelicCollectionManager>.Instance.TryTakeRelic(RelicNames.AsceticsVow));
            Assert.AreEqual(strength + 28f, player.Stat.FindValue(StatNames.Strength), 0.001f);

            // The next stage makes a new player.
            Object.Destroy(player.gameObject);
            player = SpawnPlayer();
            Assert.AreEqual(strength + 28f, player.Stat.FindValue(StatNames.Strength), 0.001f);
            Assert.AreEqual(1, Character.Food.EatingFood.Stats.Count);

            // Save, then continue in a new run of the program.
            GameApp.Instance.SaveGameData();
            Engine.Reset();
            GameApp.Create();
            player = SpawnPlayer();
            Assert.AreEqual(strength + 28f, player.Stat.FindValue(StatNames.Strength), 0.001f);
            Assert.AreEqual(1, Character.Skill.FindTotalLevel(SkillNames.UpliftingFlower));

            // The restored elixir comes off when another replaces it.
            Character.Elixir.AddElixir(JsonDataManager.FindElixirDataClone(ElixirNames.ElixirOfThrift));
            Assert.AreEqual(strength + 23f, player.Stat.FindValue(StatNames.Strength), 0.001f);
        }

        /// <summary>
        /// The potion crafting popup prefab, inactive: the potion's info panel and the gauge with
        /// its hold button, with the references that the prefab holds.
        /// </summary>
        private static UIPotionCraftingPopup BuildPotionCrafting()
        {
            UIPotionCraftingPopup popup = BuildPopupPrefab<UIPotionCraftingPopup>(UIPopupNames.PotionCrafting);
            popup.PotionInfo = AddChild<UIPotionCraftingInfo>(popup, "Rect/Potion Info");
            AddChild<TMPro.TextMeshProUGUI>(popup.PotionInfo, "Level Value Text");
            AddChild<Image>(popup.PotionInfo, "Potion Icon");
            foreach (string text in new[] { "Potion Name Text", "Current Potion Value Text", "Next Upgrade Text", "Next Potion Value Text" })
            {
                AddChild<UILocalizedText>(popup.PotionInfo, text);
            }
            UIPotionCraftingGaugeGroup gauge = AddChild<UIPotionCraftingGaugeGroup>(popup, "Rect/Potion Crafting");
            gauge.LineFillAmount = AddChild<Image>(gauge, "LineGauge/Mask/Fill Image");
            gauge.PotionAnimtion = AddChild<TSUIAnimationImage>(gauge, "Potion Image");
            gauge.PotionAnimtion.AnimationImage = AddChild<Image>(gauge.PotionAnimtion, "Animation Image");
            gauge.UpgradePriceValue = AddChild<TMPro.TextMeshProUGUI>(gauge, "Upgrade Price Value");
            UIClickable clickable = AddChild<UIClickable>(gauge, "Gauge Button");
            gauge.GagugeButton = clickable.gameObject.AddComponent<UIPotionCraftingButton>();
            gauge.GagugeButton.Clickable = clickable;
            gauge.GagugeButton.Group = gauge;
            gauge.GagugeButton.FillamountImage = AddChild<Image>(clickable, "Currency/Fillamount Image");
            gauge.GagugeButton.PriceText = AddChild<TMPro.TextMeshProUGUI>(clickable, "Currency/Price Text");
            popup.PotionInfo.AutoGetComponents();
            popup.GaugeGruop = gauge;
            return popup;
        }
    }
}
