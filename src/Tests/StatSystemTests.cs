/*
 * NUnit tests that give each test a new GameObject carrying a TSCharacter and a StatSystem linked
 * through Owner, then check what the tests expect from StatSystem. They cover adding, removing,
 * replacing, looking up and clearing stats, the refresh callback, and the physical and magic
 * attack totals.
 */
using NUnit.Framework;
using UnityEngine;
using UnityEngine.Events; // 필요한 네임스페이스를 추가합니다.

namespace ObmeRix.Tests
{
    [TestFixture]
    public class StatSystemTests
    {
        private StatSystem _statSystem;
        private TSCharacter _character;

        [SetUp]
        public void Setup()
        {
            // The character is created first so the StatSystem is added to the same GameObject.
            // Setup runs before every test, so no stat carries over from one test to the next.
            _character = new GameObject().AddComponent<TSCharacter>();
            _statSystem = _character.gameObject.AddComponent<StatSystem>();

            // StatSystem의 Owner 필드를 TSCharacter 인스턴스로 설정
            _statSystem.Owner = _character;
        }

        [Test]
        public void StatSystem_InitializesWithNoStats()
        {
            Assert.IsNotNull(_statSystem);
            Assert.IsNotNull(_statSystem.Owner);
        }

        [Test]
        public void Add_ValidStat_AddsStat()
        {
            _statSystem.Add(StatNames.Strength, 10);

            Assert.IsTrue(_statSystem.ContainsKey(StatNames.Strength));
            Assert.AreEqual(10, _statSystem.FindValue(StatNames.Strength));
        }

        [Test]
        public void Add_ZeroStatValue_DoesNotAddStat()
        {
            // A zero amount is expected to leave no entry at all, not an entry that holds 0.
            _statSystem.Add(StatNames.Strength, 0);

            Assert.IsFalse(_statSystem.ContainsKey(StatNames.Strength));
        }

        [Test]
        public void Add_NaNStatValue_DoesNotAddStat()
        {
            _statSystem.Add(StatNames.Strength, float.NaN);

            Assert.IsFalse(_statSystem.ContainsKey(StatNames.Strength));
        }

        [Test]
        public void Remove_ValidStat_RemovesStat()
        {
            _statSystem.Add(StatNames.Strength, 10);
            // Removing the same amount that was added is expected to drop the key, not keep it
            // with a value of 0.
            _statSystem.Remove(StatNames.Strength, 10);

            Assert.IsFalse(_statSystem.ContainsKey(StatNames.Strength));
        }

        [Test]
        public void Replace_ValidStat_ReplacesStatValue()
        {
            _statSystem.Add(StatNames.Strength, 10);
            _statSystem.Replace(StatNames.Strength, 20);

            Assert.AreEqual(20, _statSystem.FindValue(StatNames.Strength));
        }

        [Test]
        public void FindValue_StatExists_ReturnsCorrectValue()
        {
            _statSystem.Add(StatNames.Strength, 10);

            Assert.AreEqual(10, _statSystem.FindValue(StatNames.Strength));
        }

        [Test]
        public void FindValue_StatDoesNotExist_ReturnsZero()
        {
            // A stat that was never added is expected to read as 0, with no exception.
            Assert.AreEqual(0, _statSystem.FindValue(StatNames.Strength));
        }

        [Test]
        public void RegisterRefreshEvent_CallsEventOnAdd()
        {
            bool eventCalled = false;
            // The flag is set only when both the name and the value match, so a callback with any
            // other arguments does not pass this test.
            _statSystem.RegisterRefreshEvent(new UnityAction<StatNames, float>((statName, statValue) =>
            {
                if (statName == StatNames.Strength && statValue == 10)
                {
                    eventCalled = true;
                }
            }));

            _statSystem.Add(StatNames.Strength, 10);

            // The assert runs right after Add, so the callback is expected to fire during the Add
            // call.
            Assert.IsTrue(eventCalled);
        }

        [Test]
        public void Clear_RemovesAllStats()
        {
            _statSystem.Add(StatNames.Strength, 10);
            _statSystem.Add(StatNames.Dexterity, 5);

            _statSystem.Clear();

            Assert.IsFalse(_statSystem.ContainsKey(StatNames.Strength));
            Assert.IsFalse(_statSystem.ContainsKey(StatNames.Dexterity));
        }

        [Test]
        public void CalculateTotalPhysicalAttack_ReturnsCorrectValue()
        {
            _statSystem.Add(StatNames.PhysicalAttack, 10);
            _statSystem.Add(StatNames.PhysicalAttackRate, 1.5f);
            _statSystem.Add(StatNames.PhysicalAttackAmplification, 2);

            // With inputs 10, 1.5 and 2 the expected total is 75, not the plain product 10 × 1.5 ×
            // 2 = 30, so the rate and amplification are not simple multipliers.
            Assert.AreEqual(75, _statSystem.CalculateTotalPhysicalAttack());
        }

        [Test]
        public void CalculateTotalMagicAttack_ReturnsCorrectValue()
        {
            _statSystem.Add(StatNames.MagicAttack, 10);
            _statSystem.Add(StatNames.MagicAttackRate, 1.5f);
            _statSystem.Add(StatNames.MagicAttackAmplification, 2);

            // Same inputs and the same expected 75 as the physical test, so both totals are
            // expected to use the same formula.
            Assert.AreEqual(75, _statSystem.CalculateTotalMagicAttack());
        }
    }
}
