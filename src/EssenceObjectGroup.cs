/*
 * Fills a camp's essence slots. It either restores the candidates saved in the character's
 * ItemCandidates or rolls new ones from a shuffled deck of essence names. On start it numbers the
 * child EssenceObjects, then waits until no scene change is in progress before choosing. The saved
 * candidates are cleared on MOVE_TO_STAGE, so the next visit after leaving rolls again.
 */
using System.Collections;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	public class EssenceObjectGroup : XBehaviour
	{
		public EssenceObject[] Essences;
		public NPC LinkedNPC;

		private VCharacter CharacterInfo
		{
			get { return GameApp.GetSelectedCharacter(); }
		}

		#region Component
		public override void AutoGetComponents()
		{
			Essences = GetComponentsInChildren<EssenceObject>();
		}
		#endregion

		protected override void RegisterGlobalEvent()
		{
			base.RegisterGlobalEvent();
			GlobalEvent.Register(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
		}

		protected override void UnregisterGlobalEvent()
		{
			base.UnregisterGlobalEvent();
			GlobalEvent.Unregister(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
		}

		private void OnMoveToStage()
		{
			CharacterInfo.ItemCandidates.ClearEssencesInCamp();
		}

		protected override void OnStart()
		{
			base.OnStart();
			IndexEssences();
			StartXCoroutine(ProcessInitialize());
		}

		private void IndexEssences()
		{
			for (int i = 0; i < Essences.Length; i++)
			{
				Essences[i].Index = i;
			}
		}

		private IEnumerator ProcessInitialize()
		{
			yield return new WaitUntil(() => { return XScene.IsChangeScene == false; });
			Initialize();
		}

		#region Setup
		public void Initialize()
		{
			// Saved candidates take priority, so reloading the camp shows the same essences in the
			// same slots.
			if (CharacterInfo.ItemCandidates.ContainsEssencesInCamp())
			{
				LoadEssenceCandidates();
				return;
			}

			PickAndSetEssenceCandidates();
		}

		private void LoadEssenceCandidates()
		{
			for (int i = 0; i < Essences.Length; i++)
			{
				EssenceNames essenceName = CharacterInfo.ItemCandidates.FindEssenceInCamp(i);
				if (essenceName != EssenceNames.None)
				{
					Log.Info(LogTags.Essence, $"미리 등록된 ({i})번째 판매 정수 후보({essenceName})를 불러옵니다. ");
					Essences[i].Setup(essenceName);
				}
				else
				{
					// A slot with no saved essence is locked instead of set up.
					Essences[i].Lock();
				}
			}
		}

		private void PickAndSetEssenceCandidates()
		{
			Deck<EssenceNames> essenceDeck = new Deck<EssenceNames>(TSEnumEx.GetValues<EssenceNames>(true));
			essenceDeck.Shuffle();

			EssenceData essenceData;

			int essenceIndex = 0;
			for (int i = 0; i < essenceDeck.Count; i++)
			{
				// Stops once every slot is filled: with 3 slots and a deck of 20, the loop ends
				// after the third accepted essence. If fewer essences qualify, the remaining slots
				// get no Setup call.
				if (essenceIndex >= Essences.Length)
				{
					break;
				}

				essenceData = JsonDataManager.FindEssenceDataClone(essenceDeck.Get(i));
				if (essenceData.IsValid() && !essenceData.IsBlock)
				{
                    // Essences with no NPC fit any camp; NPC-bound ones are accepted only when
                    // LinkedNPC carries that NPC name.
                    if (essenceData.NPC == NPCNames.None || (LinkedNPC != null && essenceData.NPC == LinkedNPC.NPCName))
                    {
						Essences[essenceIndex].Setup(essenceData.Name);
						// Registered under the slot index, which LoadEssenceCandidates reads back
						// with FindEssenceInCamp(i).
						CharacterInfo.ItemCandidates.RegisterEssenceInCamp(essenceIndex, essenceData.Name);
						essenceIndex++;
					}
				}
			}
		}
		#endregion
	}
}
