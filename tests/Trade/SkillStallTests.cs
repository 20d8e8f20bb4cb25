using NUnit.Framework;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P13: a skill bought at the skill stall is learned and costs its price once.
    /// </summary>
    public class SkillStallTests : TradeTest
    {
        [Test]
        public void BuySkill_ChargesThePriceOnce()
        {
            StartProfile();
            SpawnPlayer();
            Profile.Currency.Add(CurrencyNames.Gold, 250);
            SellingSkill stall = BuildInteractionObject<SellingSkill>("SellingSkill");
            stall.Initialization();
            stall.Setup(null, SkillNames.OrbOfFire);
            Assert.AreEqual(100, stall.Price);

            Assert.IsTrue(stall.TryOperate());
            stall.Operate();

            Assert.AreEqual(150, Profile.Currency.Find(CurrencyNames.Gold));
            Assert.IsTrue(Character.Skill.Contains(SkillNames.OrbOfFire));
        }
    }
}
