/*
 * Base for shop stalls whose sale slots sit on child transforms and are restocked through a reroll
 * NPC. Subclasses call TryInitialize, which refuses a repeat run and, when an NPC is set, needs
 * its TryOperate to pass. They then call Initialize to mark the group ready, and each reroll
 * request goes through DetermineReroll first.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Stage;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	public abstract class SellingItemGroup : XBehaviour
	{
		public Transform[] Points;
		public NPC RerollNPC;
		public bool InitializeOnNPCSelected;

		public bool IsInitialized { get; private set; }
		/// <summary>
		/// True means a reroll may start; the subclasses set it false for REROLL_DURATION seconds
		/// after each reroll to block repeats.
		/// </summary>
		protected bool IsRerollingInProgress { get; set; } = true;
		protected const int DEFAULT_TREASURE_CLASS = 1;

		protected const float REROLL_DURATION = 0.3f;
		protected const int MAX_REROLL_COUNT = 10;
		protected VProfile ProfileInfo => GameApp.GetSelectedProfile();
		protected VCharacter CharacterInfo => GameApp.GetSelectedCharacter();

		// ················································································································ //

		public override void AutoGetComponents()
		{
			// Slot order follows child order, so child 0 becomes slot index 0.
			Points = new Transform[transform.childCount];
			for (int index = 0; index < transform.childCount; index++)
			{
				Points[index] = transform.GetChild(index);
			}

			if (RerollNPC == null)
			{
				RerollNPC = this.FindFirstParentComponent<NPC>();
			}
		}

		public virtual void Initialize()
		{
			IsInitialized = true;
		}

		protected bool TryInitialize()
		{
			if (IsInitialized)
			{
				return false;
			}

			// NPC가 존재하지 않는다면, 가능합니다.
			if (RerollNPC != null)
			{
				if (!RerollNPC.TryOperate())
				{
					return false;
				}
			}

			return true;
		}

		protected bool DetermineReroll()
		{
			if (CharacterInfo == null)
            {
				return false;
			}

			if (ProfileInfo == null)
            {
				return false;
			}

			// 정보를 갱신할 NPC가 없으면, 불가능합니다.
			if (RerollNPC == null)
			{
				return false;
			}

			// 정보를 갱신할 NPC가 등장하지 않았다면, 불가능합니다.
			if (!RerollNPC.IsAppear)
			{
				Log.Info(LogTags.Sell, $"갱신하는 NPC가 등장하지 않아, 판매하는 아이템을 재입고할 수 없습니다. Path: {this.GetHierarchyPath()}");
                return false;
			}

			return true;
		}

		protected abstract void Reroll(int rerollPrice);
	}
}
