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
        public void FoodFromKnownRecipe_LastsItsStages_ElixirReplacesTheHeldOne()
        {
            StartProfile();
            PlayerCharacter player = SpawnPlayer();
            float strength = player.Stat.FindValue(StatNames.Strength);
            float dexterity = player.Stat.FindValue(StatNames.Dexterity);
            Profile.Currency.Add(CurrencyNames.Gold, 100);

            // The cook Bertio knows one recipe: a meat skewer for 20 gold lasting two stages.
            NPC cook = BuildInteractionObject<NPC>("Bertio");
            cook.NPCName = NPCNames.Bertio;
            cook.Initialization();
            SellingFood food = BuildInteractionObject<SellingFood>("SellingFood");
            food.RerollNPC = cook;
            food.Initialization();

            Assert.IsTrue(Character.Recipe.Contains(RecipeNames.MeatSkewer));
            Assert.AreEqual(20, food.Price);
            Assert.IsTrue(food.TryOperate());
            food.Operate();

            Assert.AreEqual(80, Profile.Currency.Find(CurrencyNames.Gold));
            Assert.AreEqual(2, Character.Food.GetDurationStage(FoodNames.MeatSkewer));
            Assert.AreEqual(strength + 3f, player.Stat.FindValue(StatNames.Strength), 0.001f);

            // A cleared battle stage counts one stage down.
            Character.Food.RefreshDurationStage();
            Assert.AreEqual(1, Character.Food.GetDurationStage(FoodNames.MeatSkewer));
            Character.Food.RefreshDurationStage();
            Assert.IsNull(Character.Food.EatingFood);

            // The alchemist Lippa sells one of two elixirs at a time; a reroll shows the other.
            NPC alchemist = BuildInteractionObject<NPC>("Lippa");
            alchemist.NPCName = NPCNames.Lippa;
            alchemist.Initialization();
            ElixirForSale elixir = BuildInteractionObject<ElixirForSale>("ElixirForSale");
            elixir.RerollNPC = alchemist;
            elixir.Initialization();
            Engine.Frame();

            Assert.IsTrue(elixir.TryOperate());
            elixir.Operate();
            ElixirNames first = Character.Elixir.EatingElixir.Name;
            GlobalEvent<int>.Send(GlobalEventType.NPC_INTERACTION_ELIXIR_REROLL, 5);
            Assert.IsTrue(elixir.TryOperate());
            elixir.Operate();

            ElixirNames second = Character.Elixir.EatingElixir.Name;
            Assert.AreNotEqual(first, second);
            Assert.AreEqual(100 - 20 - 30 - 5 - 30, Profile.Currency.Find(CurrencyNames.Gold));
            bool will = second == ElixirNames.ElixirOfWill;
            Assert.AreEqual(strength + 3f + (will ? 5f : 0f), player.Stat.FindValue(StatNames.Strength), 0.001f);
            Assert.AreEqual(dexterity + (will ? 0f : 5f), player.Stat.FindValue(StatNames.Dexterity), 0.001f);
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
