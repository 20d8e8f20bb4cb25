/*
 * Gates an interaction behind a prerequisite quest and an inventory item, and completes a target
 * quest when operated. TryOperate checks the prerequisite quest, optionally showing a lock
 * dialogue, and DetermineOperate checks the item. OnOperate then completes the quest, may show a
 * notice and remove the items, hides the marker and collider, and locks the object. Activate and
 * Deactivate refresh the marker and collider from the current quest and item state.
 */
using ObmeRix.Data;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	public class QuestInteractiveObject : InteractionObject
	{
		public QuestNames ConditionQuestName;
		public string ConditionQuestNameAsString;

		public QuestNames CompleteQuestName;
		public string CompleteQuestNameAsString;

		public ItemNames ConditionItemName;
		public string ConditionItemNameAsString;

		public string InteractionStringKey = "Open";

		public bool UseDialogueOnOperateFailed;

		public NPCNames SpeakerName;
		public string SpeakerNameAsString;

		public bool IsDisableRendererOnCompleteQuest;
		public bool IsShowItemUseNotice;
		public bool IsRemoveConditionItem;

		public GameObject Marker;
		public Collider2D Collision;

		/// <summary>
		/// Copies each enum into its string twin, writing an empty string for None; OnValidate
		/// converts those strings back into the enums.
		/// </summary>
		public override void AutoSetting()
		{
			ConditionQuestNameAsString = ConditionQuestName != QuestNames.None ? ConditionQuestName.ToString() : string.Empty;
			CompleteQuestNameAsString = CompleteQuestName != QuestNames.None ? CompleteQuestName.ToString() : string.Empty;
			ConditionItemNameAsString = ConditionItemName != ItemNames.None ? ConditionItemName.ToString() : string.Empty;
			SpeakerNameAsString = (SpeakerName != NPCNames.None) ? SpeakerName.ToString() : string.Empty;
		}

		protected override void OnValidate()
		{
			base.OnValidate();

			TSEnumEx.ConvertTo<QuestNames>(ref ConditionQuestName, ConditionQuestNameAsString, false);
			TSEnumEx.ConvertTo<QuestNames>(ref CompleteQuestName, CompleteQuestNameAsString, false);
			TSEnumEx.ConvertTo<ItemNames>(ref ConditionItemName, ConditionItemNameAsString, false);
			TSEnumEx.ConvertTo<NPCNames>(ref SpeakerName, SpeakerNameAsString, false);
		}

		public override bool DetermineActivate()
		{
			// Activation is refused once the target quest is done, so a finished object stays
			// inactive.
			if (CheckCompleteQuest())
			{
				LogWarning("완료 퀘스트를 이미 완료했습니다. 상호작용 오브젝트를 활성화할 수 없습니다.");
				return false;
			}
			return base.DetermineActivate();
		}

		public override bool DetermineOperate()
		{
			if (!CheckConditionItem())
			{
				LogWarning("조건 아이템이 없습니다. 상호작용 오브젝트를 작동할 수 없습니다.");
				return false;
			}
			return base.DetermineOperate();
		}

		public override void Activate()
		{
			base.Activate();
			UpdateCollisionState();
			UpdateMarkerState();
		}

		public override void Deactivate()
		{
			base.Deactivate();
			UpdateCollisionState();
			UpdateMarkerState();
		}

		public override bool TryOperate(TSCharacter character = null)
		{
			// The prerequisite quest is checked before the base call, so a failure can show the
			// speaker's lock dialogue when UseDialogueOnOperateFailed is set.
			if (!CheckConditionQuest())
			{
				LogWarning("조건 퀘스트를 완료하지 못했습니다. 상호작용 오브젝트를 작동할 수 없습니다.");
				if (UseDialogueOnOperateFailed)
				{
					SpawnLockDialoguePopup();
				}
				return false;
			}
			return base.TryOperate(character);
		}

		protected override void OnOperate()
		{
			base.OnOperate();
			CompleteQuest();
			ShowUseItemMessage();
			UseConditionItem();

			if (IsDisableRendererOnCompleteQuest)
			{
				DeactivateRenderer();
			}

			Marker?.SetActive(false);
			Collision?.SetActive(false);
			Lock();
		}

		#region 조건 판별

		/// <summary>
		/// 조건 아이템을 가지고 있습니다.
		/// </summary>
		private bool CheckConditionItem()
		{
			if (ConditionItemName == ItemNames.None)
			{
				return true;
			}
			// Only presence in the inventory is checked here; the item is removed later, and only
			// when IsRemoveConditionItem is set.
			return ProfileInfo.Inventory.Contains(ConditionItemName);
		}

		/// <summary>
		/// 조건 퀘스트를 완료했습니다. (조건 퀘스트가 없다면 true)
		/// </summary>
		private bool CheckConditionQuest()
		{
			if (ConditionQuestName == QuestNames.None)
			{
				return true;
			}
			return ProfileInfo.Quest.IsCompleted(ConditionQuestName);
		}

		/// <summary>
		/// 완료 퀘스트를 완료했습니다. (완료 퀘스트가 없다면 true)
		/// </summary>
		private bool CheckCompleteQuest()
		{
			if (CompleteQuestName == QuestNames.None)
			{
				return true;
			}
			return ProfileInfo.Quest.IsCompleted(CompleteQuestName);
		}

		#endregion 조건 판별

		/// <summary>
		/// 완료 퀘스트를 완료 처리합니다.
		/// </summary>
		private void CompleteQuest()
		{
			ProfileInfo.Quest?.Complete(CompleteQuestName);
		}

		private void ShowUseItemMessage()
		{
			if (IsShowItemUseNotice && ConditionItemName != ItemNames.None)
			{
				string message = StringGetter.GetUseNoticeString(StringGetter.GetString(ConditionItemName));
				string spriteName = TSSpriteEx.GetSpriteName(ConditionItemName);
				Resource.ResourcesManager.SpawnQuestNotice(message, spriteName);
			}
		}

		private void UseConditionItem()
		{
			if (IsRemoveConditionItem)
			{
				// Every item matching ConditionItemName is removed, not just one. With no
				// inventory, the null-conditional leaves vItems null and nothing is removed.
				VItem[] vItems = ProfileInfo.Inventory?.FindItems(ConditionItemName);
				if (vItems != null && vItems.IsValid())
				{
					for (int i = 0; i < vItems.Length; ++i)
					{
						ProfileInfo.Inventory.RemoveItem(vItems[i]);
					}
				}
			}
		}

		private void UpdateCollisionState()
		{
			if (Collision != null)
			{
				// The collider stays enabled only while the target quest is unfinished.
				Collision.SetActive(!CheckCompleteQuest());
			}
		}

		private void UpdateMarkerState()
		{
			if (Marker != null)
			{
				// The marker shows only when both prerequisites are met and the target quest is
				// still open; for example, a held item with an unfinished prerequisite quest keeps
				// it hidden.
				if (CheckConditionQuest() && CheckConditionItem())
				{
					if (CheckCompleteQuest())
					{
						Marker.SetActive(false);
					}
					else
					{
						Marker.SetActive(true);
					}
				}
				else
				{
					Marker.SetActive(false);
				}
			}
		}

		private void SpawnLockDialoguePopup()
		{
			// Uses the speaker's Lock dialogue lines. If none exist, no popup is spawned; a
			// spawned popup is centred by zeroing its anchored position.
			DialogueStringData[] dialogueDatas = JsonDataManager.GetDialogStringData(SpeakerName, DialogueTypes.Lock);
			if (dialogueDatas.IsValid())
			{
				UIDialoguePopup uiPopup = UIManager.Instance.PopupManager.SpawnDialoguePopup<UIDialoguePopup>(UIPopupNames.Dialogue);
				if (uiPopup != null)
				{
					uiPopup.Setup(SpeakerName, false, dialogueDatas);
					uiPopup.rectTransform.anchoredPosition = Vector2.zero;
				}
			}
		}

		public override string GetInteractionString()
		{
			// The key is looked up in the string table on each call, defaulting to "Open".
			return JsonDataManager.FindStringClone(InteractionStringKey);
		}
	}
}
