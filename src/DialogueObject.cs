/*
 * Runs a speaker's conversation when the object is operated. The conversation strings for Speaker
 * are looked up and, if they are valid, shown in a dialogue popup, and the marker is hidden.
 * Closing the popup with a true result unlocks the NPC when IsUnlock is set, marks dialogue Order
 * as complete and clears UseOperateOnSelect. Speaker and SpeakerString mirror each other:
 * AutoSetting writes the enum's name out, and OnValidate parses the string back.
 */
using ObmeRix.Data;
using ObmeRix.UserInterface;
using BeldeRen;

namespace ObmeRix
{
	public class DialogueObject : InteractionObject
	{
		#region Fields

		public NPCNames Speaker;
		public string SpeakerString;
		public int Order;
		public bool IsUnlock;
		public UnityEngine.GameObject Marker;

		#endregion // Fields

		public override void AutoSetting()
		{
			// A Speaker of None leaves SpeakerString unchanged, so OnValidate can still parse a
			// name from it.
			if (Speaker != NPCNames.None)
			{
				SpeakerString = Speaker.ToString();
			}
		}

		protected override void OnValidate()
		{
			base.OnValidate();

			TSEnumEx.ConvertTo(ref Speaker, SpeakerString, false);
		}


		#region 대화

		/// <summary>
		/// 상호작용을 시작시 호출
		/// </summary>
		protected override void OnOperate()
		{
			base.OnOperate();

			DialogueStringData[] dataArray = global::ObmeRix.Data.JsonDataManager.GetDialogStringData(Speaker, DialogueTypes.Conversation);
			if (dataArray.IsValid())
			{
				SpawnDialoguePopup(dataArray);
			}

			// This runs even when no data was found, so the marker hides after every operate.
			Marker?.SetActive(false);
		}

		private void SpawnDialoguePopup(DialogueStringData[] dataArray)
		{
			// NPC 대화 팝업창 스폰
			UIDialoguePopup popup = UIManager.Instance.PopupManager.SpawnDialoguePopup<UIDialoguePopup>(
				UIPopupNames.Dialogue, OnDespawnDialoguePopup);
			if (popup != null)
			{
				popup.Setup(Speaker, IsUnlock, dataArray);
				
				//  팝업의 위치를 (0, 0)으로 초기화
				popup.rectTransform.anchoredPosition = UnityEngine.Vector2.zero;
			}
		}

		private void OnDespawnDialoguePopup(bool popupResult)
		{
			if (popupResult)
			{
				if (IsUnlock)
				{
					ProfileInfo.NPC.Unlock(Speaker.ToString());
				}

				ProfileInfo.Dialogue.Complete(Speaker.ToString(), Order);

				if (UseOperateOnSelect)
				{
					UseOperateOnSelect = false;
				}
			}
		}

		#endregion // 대화


		public override string GetInteractionString()
		{
			return JsonDataManager.FindStringClone("Investigate");
		}
	}
}
