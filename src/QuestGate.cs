/*
 * A gate with two states. While locked, operating it consumes every inventory copy of ItemName and
 * of each UseItemNames entry, unlocks the gate, completes CompleteQuestName and broadcasts
 * ObjectName. While unlocked, operating it moves the player on, either to the next stage or, for a
 * different area, through the world map popup. The lock follows whether CompleteQuestName is
 * completed, and Lock and Unlock swap the prompt between the Enter and MoveTo strings, each
 * formatted with the area name. The selection and operation checks ignore the lock, so a locked
 * gate can still be operated to unlock it.
 */
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using ObmeRix.Stage;

namespace ObmeRix
{
	public class QuestGate : MapObject
	{
		public ItemNames ItemName;
		public ItemNames[] UseItemNames;
		public QuestNames CompleteQuestName;
		public MapObjectNames ObjectName;
		public AreaNames AreaName;
		public string ItemNameString;
		public string[] UseItemNamesAsString;
		public string CompleteQuestNameAsString;
		public string ObjectNameString;
		public string AreaNameString;

		/// <summary>
		/// String keys looked up in JsonDataManager and formatted with the area name as argument
		/// {0}.
		/// </summary>
		public const string LockedPromptStringKey = "Enter";
		public const string UnlockedPromptStringKey = "MoveTo";

		/// <summary>
		/// Cached prompt returned by GetInteractionString; it is rebuilt on every Lock, Unlock and
		/// Initialization.
		/// </summary>
		private string _interactionString;

		public override void AutoSetting()
		{
			if (ItemName != ItemNames.None)
			{
				ItemNameString = ItemName.ToString();
			}

			if (UseItemNames.IsValidArray())
			{
				UseItemNamesAsString = UseItemNames.GetStringArray();
			}

			if (CompleteQuestName != QuestNames.None)
			{
				CompleteQuestNameAsString = CompleteQuestName.ToString();
			}

			if (ObjectName != MapObjectNames.None)
			{
				ObjectNameString = ObjectName.ToString();
			}

			if (AreaName != AreaNames.None)
			{
				AreaNameString = AreaName.ToString();
			}
		}

		protected override void OnValidate()
		{
			base.OnValidate();
			// Name mirrors ObjectName, so MapObject's name-based members see the gate's object
			// name.
			Name = ObjectName;

			ItemName.ConvertTo(ItemNameString, false);
			TSEnumEx.ConvertTo(ref UseItemNames, UseItemNamesAsString);
			CompleteQuestName.ConvertTo(CompleteQuestNameAsString, false);
			ObjectName.ConvertTo(ObjectNameString, false);
			AreaName.ConvertTo(AreaNameString, false);
		}

		#region Initialize
		public override void Initialization()
		{
			base.Initialization();

			// Sets the prompt for the starting lock state; later changes go through Lock and
			// Unlock.
			if (IsLocked)
			{
				ChangeLockedPromptText();
			}
			else
			{
				ChangeUnlockedPromptText();
			}
		}

		public override bool DetermineLock()
		{
			// When a quest is set, the gate is locked exactly until that quest is completed, and
			// the base decision is bypassed.
			if (CompleteQuestName != QuestNames.None)
			{
				if (ProfileInfo.Quest.IsCompleted(CompleteQuestName) == true)
				{
					return false;
				}
				else
				{
					return true;
				}
			}

			return base.DetermineLock();
		}

		public override void Lock()
		{
			base.Lock();
			ChangeLockedPromptText();
		}

		public override void Unlock()
		{
			base.Unlock();
			ChangeUnlockedPromptText();
		}
		#endregion 

		#region On/Off
		public override void Activate()
		{
			base.Activate();
			Appear();
		}

		public override void Deactivate()
		{
			base.Deactivate();
			Disappear();
		}
		#endregion

		#region Appear/Disappear
		public override void Appear()
		{
			base.Appear();

			if (CharacterInfo != null)
			{
				ProfileInfo.Inventory.Contains(ItemName);
			}
		}

		public override void Disappear()
		{
			base.Disappear();
		}
		#endregion

		public override bool TrySelect()
		{
			// The lock state isn't checked here, which lets a locked gate be selected.
			if (IsActive == false && ActivatedByInteraction == false)
			{
				LogWarning("비활성화된 오브젝트를 선택할 수 없습니다.");
				return false;
			}

			if (IsOperated)
			{
				LogWarning("이미 작동한 오브젝트를 선택할 수 없습니다.");
				return false;
			}

			return true;
		}

		public override bool TryOperate(TSCharacter character = null)
		{
			if (IsActive == false && ActivatedByInteraction == false)
			{
				LogWarning("비활성화된 오브젝트를 작동할 수 없습니다.");
				return false;
			}

			if (IsOperated)
			{
				LogWarning("작동한 오브젝트를 작동할 수 없습니다.");
				return false;
			}

			return true;
		}

		public override void Operate()
		{
			if (IsLocked)
			{
				// Unlocking doesn't move the player; a second operation is needed to travel.
				UseItem(ItemName);
				UseItems(UseItemNames);
				Log.Info(LogTags.Interaciton, "조건 아이템(" + ItemName.ToLogString() + ")을 사용하여 게이트를 잠금 해제합니다.");

				Unlock();
				CompleteQuest();
				SendGlobalEventOfOperate();
			}
			else
			{
				MoveToStage();
				base.Operate();
			}
		}

		private void UseItems(ItemNames[] itemNames)
		{
			if (itemNames.IsValidArray<ItemNames>())
			{
				for (int i = 0; i < itemNames.Length; i++)
				{
					UseItem(itemNames[i]);
				}
			}
		}

		private void UseItem(ItemNames useItemName)
		{
			if (useItemName != ItemNames.None)
			{ 
				if (CharacterInfo != null)
				{ 
					VItem[] itemArray = ProfileInfo.Inventory.FindItems(useItemName);
					if (itemArray.IsValid())
					{
						// Every matching item is removed, and a single notice with the item's name
						// and sprite is spawned afterwards.
						for (int i = 0; i < itemArray.Length; i++)
						{
							// 아이템을 사용합니다.
							ProfileInfo.Inventory.RemoveItem(itemArray[i]);
						}

						// 사용 텍스트
						string detailString = StringGetter.GetUseNoticeString(useItemName.GetString());
						string spriteName = useItemName.GetSpriteName();
						ResourcesManager.SpawnQuestNotice(detailString, spriteName);
					}
				}
			}
		}

		private void CompleteQuest()
		{
			if (CompleteQuestName != QuestNames.None)
			{ 
				ProfileInfo.Quest.Complete(CompleteQuestName);
			}
		}

		/// <summary>
		/// Left empty so MapObject's broadcast of Name doesn't run here; the locked path sends
		/// ObjectName itself through SendGlobalEventOfOperate.
		/// </summary>
		protected override void OnOperate()
		{
		}

		private void MoveToStage()
		{
			// A different area opens the unclosable world map popup instead of moving directly.
			// The same area, or no area set, advances to the next stage and broadcasts
			// MOVE_TO_STAGE.
			if (AreaName != AreaNames.None && AreaName != ProfileInfo.Stage.CurrentAreaName)
			{
				SpawnWorldMapPopup();
			}
            else
            {
				ProfileInfo.Stage.MoveToNextStage();
				GlobalEvent.Send(GlobalEventType.MOVE_TO_STAGE);
			}
		}

		private void SpawnWorldMapPopup()
		{
			UIPopup popup = UIManager.Instance.PopupManager.SpawnUnclosablePopup(UIPopupNames.WorldMap);

			if (popup != null)
            {
				UIWorldMapPopup worldMapPopup = popup as UIWorldMapPopup;
				if (worldMapPopup != null)
				{
					worldMapPopup.Setup(false);
				}
			}
		}

		public override string GetInteractionString()
		{
			return _interactionString;
		}

		private void ChangeUnlockedPromptText()
		{
			string promptText = JsonDataManager.FindStringClone(UnlockedPromptStringKey);
			string areaName = AreaName.GetString();
			_interactionString = string.Format(promptText, areaName);
			SetInteractionText(_interactionString);
		}

		private void ChangeLockedPromptText()
		{
			string promptText = JsonDataManager.FindStringClone(LockedPromptStringKey);
			string areaName = AreaName.GetString();
			_interactionString = string.Format(promptText, areaName);
			SetInteractionText(_interactionString);
		}

		private void SendGlobalEventOfOperate()
		{
			GlobalEvent<MapObjectNames>.Send(GlobalEventType.PLAYER_CHARACTER_OPERATE_MAP_OBJECT, ObjectName);
		}
	}
}
