/*
 * Lets the player switch to the character named by CharacterName through a map object. The
 * selector is locked when its character is already in play or its condition quest is unfinished.
 * Operate records the new character in the profile, resets stage progress while keeping the
 * current stage name, and saves. It then runs a fade coroutine that locks this selector and
 * broadcasts GAME_DATA_PLAYER_CHARACTER_CHANGED midway. Each selector instance listens for that
 * event and re-checks its lock, so the previously active character's selector unlocks as this one
 * locks.
 */
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Setting;
using ObmeRix.Stage;
using ObmeRix.UserInterface;
using UnityEngine;

namespace ObmeRix
{
    public class CharacterSelector : MapObject
    {
		public CharacterNames CharacterName;
		public string CharacterNameAsString;
		public QuestNames ConditionQuestName;
		public string ConditionQuestNameAsString;

		[Header("# Marker")]
		public GameObject Marker;

		[Header("# Fade")]
		public float FadeDuration;
		public float FadeInDelayTime;
		public float FadeOutDelayTime;

		public override void AutoSetting()
		{
			if (CharacterName != CharacterNames.None)
			{
				CharacterNameAsString = CharacterName.ToString();
			}

			if (ConditionQuestName != QuestNames.None)
			{
				ConditionQuestNameAsString = ConditionQuestName.ToString();
			}
		}

		protected override void OnValidate()
		{
			base.OnValidate();
			// AutoSetting writes the string form from a non-None enum, and OnValidate hands that
			// string back to ConvertTo, keeping the enum and string fields paired.
			CharacterName.ConvertTo(CharacterNameAsString, false);
			ConditionQuestName.ConvertTo(ConditionQuestNameAsString, false);
		}

		public override void AutoNaming()
		{
		}

		protected override void RegisterGlobalEvent()
		{
			base.RegisterGlobalEvent();
			GlobalEvent<CharacterNames>.Register(GlobalEventType.GAME_DATA_PLAYER_CHARACTER_CHANGED,
			  OnPlayerCharacterChanged);
		}

		protected override void UnregisterGlobalEvent()
		{
			base.UnregisterGlobalEvent();
			GlobalEvent<CharacterNames>.Unregister(GlobalEventType.GAME_DATA_PLAYER_CHARACTER_CHANGED,
			  OnPlayerCharacterChanged);
		}

		private void OnPlayerCharacterChanged(CharacterNames characterName)
		{
			// The selector whose character was just chosen is skipped and stays locked; the others
			// unlock only if DetermineLock finds no other reason to stay locked.
			if (CharacterName != characterName)
			{
				if (!DetermineLock())
				{
					Unlock();
				}
			}
		}

		protected override void OnStart()
		{
			base.OnStart();
			this.Animator?.UpdateAnimatorFloatIfExists("Character", CharacterName.ToFloat());
		}

		protected override void OnEnabled()
		{
			base.OnEnabled();

			// Before start, OnStart sets the float, so this branch only covers re-enabling after
			// start.
			if (IsStarted)
			{
				this.Animator?.UpdateAnimatorFloatIfExists("Character", CharacterName.ToFloat());
			}
		}

		public override void Initialization()
		{
			base.Initialization();
			UpdateMarkerState();
		}

		public override bool DetermineLock()
		{
			// The character already in play can't be picked again from its own selector.
			if (CharacterName == CharacterInfo.Name)
			{
				return true;
			}

			if (ConditionQuestName != QuestNames.None)
			{
				if (ProfileInfo.Quest.IsCompleted(ConditionQuestName) == false)
				{
					return true;
				}
			}

			return base.DetermineLock();
		}

		public override void Lock()
		{
			base.Lock();
			DeactivateRenderer();
		}

		public override void Unlock()
		{
			base.Unlock();
			ActivateRenderer();
			this.Animator?.UpdateAnimatorFloatIfExists("Character", CharacterName.ToFloat());
		}

		private void UpdateMarkerState()
        {
			if (Marker != null)
            {
				// The marker is hidden once the selector is locked or used, or once the profile
				// already contains its character.
				if (IsLocked || IsOperated || ProfileInfo.ContainsCharacter(CharacterName))
                {
					Marker.SetActive(false);
				}
				else
                {
					Marker.SetActive(true);
				}
			}
        }

		public override void Operate()
		{
			base.Operate();
			// The current stage name is read before Stage.Initialize(false) and written back after
			// it, so the reset keeps the player on the stage they are in.
			StageNames mapName = ProfileInfo.Stage.CurrentStageName;
			ProfileInfo.AddAndSelectCharacter(CharacterName);
			ProfileInfo.Stage.Initialize(false);
			ProfileInfo.Stage.CurrentStageName = mapName;

			Singleton<RelicCollectionManager>.Instance.ClearCandidates();

			GameApp.Instance.SaveGameData();
			StartXCoroutine(ProcessChangeCharacter());
			UpdateMarkerState();
		}

		private System.Collections.IEnumerator ProcessChangeCharacter()
		{
			Singleton<GameSetting>.Instance.Input.BlockInput();
			UIManager.Instance.ColorFadeInOut(Color.black, FadeDuration, FadeInDelayTime, FadeOutDelayTime);

			// With FadeInDelayTime 0.5 and FadeDuration 1, the swap happens 1.5 s in, at the end
			// of the fade-in; input is unblocked after a further FadeOutDelayTime + FadeDuration.
			yield return new WaitForSeconds(FadeInDelayTime + FadeDuration);

			// Locking before sending keeps this selector locked, and the event handler also skips
			// it because the names match.
			Lock();
			GlobalEvent<CharacterNames>.Send(GlobalEventType.GAME_DATA_PLAYER_CHARACTER_CHANGED, CharacterName);

			yield return new WaitForSeconds(FadeOutDelayTime + FadeDuration);

			Singleton<GameSetting>.Instance.Input.UnblockInput();
		}

		public override string GetInteractionString()
		{
			return JsonDataManager.FindStringClone("SwitchCharacter");
		}
	}
}
