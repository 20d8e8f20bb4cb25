using Sirenix.OdinInspector;
using BeldeRen;

namespace ObmeRix.AI
{
	/// <summary>
	/// Picks the next state index from a deck holding 0 to MaxCount-1, refilled and optionally
	/// shuffled when it runs empty. With ExceptLastIndex, each refill drops the last chosen index,
	/// so with MaxCount 3 and a last pick of 2 the new round holds only 0 and 1.
	/// </summary>
	public class AIDecisionSelection : AIDecision
	{
		/// <summary>
		/// 선택을 덱을 통해 결정해야하는지에 대한 여부입니다.
		/// </summary>
		public bool UseShuffle;

		public bool ExceptLastIndex;

		public int MaxCount;


		private Deck<int> _deck = new Deck<int>();
		private int _lastStateIndex;

		public override void AutoNaming()
		{
		}

		public override bool Decide(out int stateIndex)
		{
			if (base.Decide(out stateIndex))
			{
				if (_deck.Count == 0)
				{
					SetupDeck();
				}

				stateIndex = _deck.Pick();
				_lastStateIndex = stateIndex;

				return true;
			}

			return false;
		}

		private void SetupDeck()
		{
			for (int i = 0; i < MaxCount; i++)
			{
				_deck.Add(i);
			}

			if (UseShuffle)
			{
				_deck.Shuffle();
			}

			if (ExceptLastIndex)
			{
				_deck.Remove(_lastStateIndex);
			}
		}
	}
}
