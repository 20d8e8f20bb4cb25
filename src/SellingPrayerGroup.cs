/*
 * Places a spawned PrayerObject on every point and deals each one prayer data from a shuffled
 * deck. Initialize waits DelayTimeForInitialize and spawns the objects. It then waits on a worker
 * task until no scene change is in progress before dealing. The deck is built once from the valid,
 * unblocked prayers the current character can acquire, and rerolls reuse it. Objects left without
 * a card are hidden. When the reroll event passes DetermineReroll, the group deals again and locks
 * the reroll NPC.
 */
namespace ObmeRix
{
    using System.Threading.Tasks;
    using ObmeRix.Data;
    using BeldeRen;
    using UnityEngine;

    //----------------------------------------------------------------------|
    // 상호작용 가능한 유물 조화 기도 판매 오브젝트 (NPC 리롤 이벤트에 반응)
    //----------------------------------------------------------------------|
    public class SellingPrayerGroup : SellingItemGroup
    {
        public float DelayTimeForInitialize;

        private PrayerObject[] _sellingPrayers;

        private Deck<PrayersData> _candidateDeck;

        #region XBehaviour

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent.Register(GlobalEventType.NPC_INTERACTION_PRAYER_REROLL, OnInteractReroll);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent.Unregister(GlobalEventType.NPC_INTERACTION_PRAYER_REROLL, OnInteractReroll);
        }

        private void OnInteractReroll()
        {
            if (DetermineReroll())
            {
                // The reroll price is passed as 0 and is not used by this override.
                Reroll(0);
            }
        }

        public override void Initialize()
        {
            if (TryInitialize())
            {
                // The lambda runs after the delay, but base.Initialize below runs at once. Base
                // initialization therefore happens before any prayer object exists.
                CoroutineNextTimer(DelayTimeForInitialize, () =>
                {
                    SpawnSellingPrayers();
                    InitializePrayers();
                });

                base.Initialize();
            }
        }

        private void SpawnSellingPrayers()
        {
            // One object per point. Each has its local position reset so it sits on its point, and
            // it is given this group so it can report back in Operate.
            _sellingPrayers = new PrayerObject[Points.Length];
            for (int i = 0; i < Points.Length; i++)
            {
                _sellingPrayers[i] = Resource.ResourcesManager.SpawnPrefab<PrayerObject>(nameof(PrayerObject), Points[i]);
                _sellingPrayers[i].transform.localPosition = Vector3.zero;
                _sellingPrayers[i].Group = this;
            }
        }

        private async void InitializePrayers()
        {
            // Waits until XScene.IsChangeScene is false, and only then deals the prayers in Setup.
            await Task.Run(() =>
            {
                do
                {
                }
                while (XScene.IsChangeScene);
            });

            Setup();
        }

        #endregion XBehaviour

        private void Setup()
        {
            // The deck is created on the first Setup and kept. Rerolls draw further cards from it
            // instead of building a fresh one.
            if (_candidateDeck == null)
            {
                SetupPrayerCandidates();
            }

            for (int i = 0; i < _sellingPrayers.Length; i++)
            {
                // Example: with three points and two cards left, the first two objects get data
                // and the third is deactivated.
                if (_candidateDeck.Count > 0)
                {
                    _sellingPrayers[i].Setup(_candidateDeck.Pick());
                }
                else
                {
                    _sellingPrayers[i].SetActive(false);
                }
            }
        }

        private void SetupPrayerCandidates()
        {
            _candidateDeck = new Deck<PrayersData>();
            PrayersNames[] values = TSEnumEx.GetValues<PrayersNames>(false);
            // Starts at index 1, so the first enum value is never a candidate.
            for (int i = 1; i < values.Length; i++)
            {
                PrayersData prayersData = JsonDataManager.FindPrayersDataClone(values[i]);
                // A prayer joins the deck only if it is valid, not blocked and acquirable by the
                // current character.
                if (prayersData.IsValid() && !prayersData.IsBlock && prayersData.ContainsAcquirable(CharacterInfo.Name))
                {
                    _candidateDeck.Add(prayersData);
                }
            }

            _candidateDeck.Shuffle();
        }

        public void Deactivate(PrayerObject ignorePrayerObject)
        {
            for (int i = 0; i < _sellingPrayers.Length; i++)
            {
                // Every object except the obtained one is deactivated, which hides its renderer.
                if (_sellingPrayers[i] != ignorePrayerObject)
                {
                    _sellingPrayers[i].Deactivate();
                }
            }
        }

        protected override void Reroll(int rerollPrice)
        {
            Setup();
            // The NPC is optional; when present, it is locked after the new deal.
            RerollNPC?.Lock();
        }
    }
}
