/*
 * An essence the player can pick up on the map. Setup loads its EssenceData and sprite; selecting
 * it opens a detail panel at UIDetailPoint, and deselecting closes that panel. Operating it adds
 * the essence to the selected character and deactivates the linked essence objects, so only one of
 * a linked set can be taken.
 */
using ObmeRix.Data;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	public class EssenceObject : MapObject
	{
		/// <summary>
		/// Slot position set by EssenceObjectGroup, matching the index used when camp candidates
		/// are registered.
		/// </summary>
		public int Index { get; set; }
		public EssenceObject[] LinkedEssenceOfSpirits;
		public Transform UIDetailPoint;

		private EssenceNames _essenceName;
		private EssenceData _essenceData;
		private UIEssenceDetails _details;
		private PlayerCharacter _player;
		public PlayerCharacter Player
        {
            // Looked up from CharacterManager on first access, then cached.
            get { return _player ?? (_player = Singleton<CharacterManager>.Instance.Player); }
        }

		#region Component
		public override void AutoGetComponents()
		{
			UIDetailPoint = this.FindComponent<Transform>("#Point/UIDetailPoint");
		}
		#endregion

		public override void Deactivate()
		{
			base.Deactivate();
			DeactivateRenderer();
		}

		#region Setup
		public void Setup(EssenceNames essenceName)
		{
			_essenceName = essenceName;

			_essenceData = JsonDataManager.FindEssenceDataClone(_essenceName);

			if (!DataValidator.IsValid(_essenceData))
			{
				Log.Error($"정수({_essenceName})의 정보를 불러올 수 없습니다.");
			}

			SetSprite();
		}

		private void SetSprite()
		{
			if (Renderer != null)
			{
				string spriteName = _essenceData.Name.GetSpriteName();
				Renderer.TrySetSprite(spriteName);
			}
		}
		#endregion

		public override void Select()
		{
			base.Select();
			SpawnDetails();
		}

		public override void Deselect()
		{
			base.Deselect();
			DespawnDetails();
		}

		public override void Operate()
		{
			base.Operate();
			Obtain();
			DeactiveLinkedSelectableItems();

			// When the essence name also parses as an ItemNames value, all camp essence candidates
			// are unregistered and the game is saved.
			if (TSEnumEx.ConvertTo<ItemNames>(_essenceName.ToString()) != ItemNames.None)
			{
				CharacterInfo.ItemCandidates.UnregisterAllEssenceInCamp();
				GameApp.Instance.SaveGameData();
			}
		}

		private void Obtain()
		{
			Log.Info(LogTags.Essence, $"{_essenceData.Name.GetString()} 정수를 획득합니다.");
			CharacterInfo.Essence.AddEssence(_essenceData);
		}

		private void DeactiveLinkedSelectableItems()
		{
			if (LinkedEssenceOfSpirits.IsValid())
			{
				for (int i = 0; i < LinkedEssenceOfSpirits.Length; i++)
				{
					LinkedEssenceOfSpirits[i].Deactivate();
				}
			}
		}

		private void SpawnDetails()
		{
			// The as-cast leaves _details null if the spawned panel isn't a UIEssenceDetails, and
			// Setup is then skipped.
			_details = UIManager.Instance.DetailsManager.SpawnIngameDetails(UIDetailsNames.Essence, UIDetailPoint) as UIEssenceDetails;
			if (_details != null)
			{
				_details.Setup(_essenceName);
			}
		}

		protected void DespawnDetails()
		{
			if (_details != null)
			{
				// Clearing the reference after closing makes a second Deselect a no-op.
				_details.CloseWithFailure();
				_details = null;
			}
		}
	}
}
