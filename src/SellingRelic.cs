/*
 * A single relic for sale on a stall slot. Setup reopens a locked slot, loads a copy of the
 * relic's data, then sets its sprite, gold price and grade particles. On purchase, OnOperate
 * removes the slot's saved entry, saves the game, hands the relic to the collection manager and
 * locks the slot. When the manager can't take the relic, a swap popup opens, and a relic that
 * isn't swapped is thrown on the ground. Select sets UIManager.LockCast and hides the HUD minimap,
 * and Deselect reverses both.
 */
using Sirenix.OdinInspector;
using System;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	public class SellingRelic : SellingItemObject
	{
		public Transform UISynergyPoint1;
		public Transform UISynergyPoint2;

		public SpriteRenderer ShadowRenderer;
		public ParticleSystem[] GradeParticles;
		public ParticleEffect2D ParticleNormal;
		public ParticleEffect2D ParticleMagic;
		public ParticleEffect2D ParticleRare;
		public ParticleEffect2D ParticleLegendary;

		[ShowInInspector] public SellingRelicGroup RelicGroup { get; set; }
		[ShowInInspector] public int Index { get; set; }
		/// <summary>
		/// Reads None while no valid data is loaded, so SetSprite and SpawnDetails skip an empty
		/// slot.
		/// </summary>
		[ShowInInspector] public RelicNames RelicName => DataValidator.IsValid(_relicData) ? _relicData.Name : RelicNames.None;

		// ················································································································ //

		private Data.RelicData _relicData;

		// 컴포넌트 ----------------------------------------

		public override void AutoGetComponents()
		{
			UIDetailPoint = this.FindComponent<Transform>("#Point/UIDetailPoint");
			UISynergyPoint1 = this.FindComponent<Transform>("#Point/UISynergyPoint1");
			UISynergyPoint2 = this.FindComponent<Transform>("#Point/UISynergyPoint2");

			ParticleNormal = this.FindComponent<ParticleEffect2D>("GradeParticle/vfx_drop_item_tinkle_Normal");
			ParticleMagic = this.FindComponent<ParticleEffect2D>("GradeParticle/vfx_drop_item_tinkle_Magic");
			ParticleRare = this.FindComponent<ParticleEffect2D>("GradeParticle/vfx_drop_item_tinkle_Rare");
			ParticleLegendary = this.FindComponent<ParticleEffect2D>("GradeParticle/vfx_drop_item_tinkle_Legendary");

			GradeParticles = this.FindComponentsInChildren<ParticleSystem>("#Particle");
		}

		// 초기화 ----------------------------------------

		public void Setup(SellingRelicGroup relicGroup, RelicNames relicName)
		{
			if (RelicGroup == null)
			{
				RelicGroup = relicGroup;
			}

			// A slot locked by an earlier purchase or an empty pick has its operated flag cleared
			// and is unlocked before it takes a new relic.
			if (IsLocked)
			{
				IsOperated = false;
				Unlock();
			}

			// 생성 트리거 애니메이션 실행
			PlaySpawnTriggerAnimation();

			_relicData = JsonDataManager.FindRelicDataClone(relicName);

			SetSprite();
			RefreshPrice();
			StartParticle();
		}

		private void SetSprite()
		{
			if (RelicName != RelicNames.None && Renderer != null)
			{
				Renderer.TrySetSprite(TSSpriteEx.GetSpriteName(RelicName));
			}
		}

		protected override void UnregisterSaveData()
		{
			CharacterInfo.ItemCandidates.UnregisterSellingRelic(Index);
		}

		public override void Select()
		{
			base.Select();

			XStaticBehaiour<UIManager>.Instance.LockCast = true;
			XStaticBehaiour<UIManager>.Instance.HUDMinimap.Hide();
		}

		public override void Deselect()
		{
			base.Deselect();

			XStaticBehaiour<UIManager>.Instance.LockCast = false;
			XStaticBehaiour<UIManager>.Instance.HUDMinimap.Show();
		}

		public override void Operate()
		{
			base.Operate();

			Log.Info(LogTags.Sell, $"유물({BeldeRen.StringGetter.GetString(_relicData.Name)}, {_relicData.Name})를 구매합니다.");
		}

		protected override void OnOperate()
		{
			base.OnOperate();

			// The saved entry is removed and written out before the relic is handed over, so the
			// slot is empty in the save whether or not the take succeeds.
			CharacterInfo.ItemCandidates.UnregisterSellingRelic(Index);
			GameApp.Instance.SaveGameData();

			// A false result opens the change popup instead of granting the relic directly.
			if (!Singleton<RelicCollectionManager>.Instance.TryTakeRelic(RelicName))
			{
				SpawnRelicChangePopup();
			}

			Lock();
			HideOutline();
			StopGradeParticle();
		}

		private void StartParticle()
		{
			if (GradeParticles != null)
			{
				for (int i = 0; i < GradeParticles.Length; i++)
				{
					// Each grade particle is set to loop and tinted from the relic's grade before
					// it is shown.
					var main = GradeParticles[i].main;
					main.loop = true;
					main.startColor = TSColors.GetColor(_relicData.Grade, 0.13f);
					GradeParticles[i].SetActive(true);
				}
			}

			// Only the effect matching the grade is turned on; for example, a Rare relic shows
			// ParticleRare and hides the other three.
			ParticleNormal?.SetActive(_relicData.Grade == GradeNames.Normal);
			ParticleMagic?.SetActive(_relicData.Grade == GradeNames.Magic);
			ParticleRare?.SetActive(_relicData.Grade == GradeNames.Rare);
			ParticleLegendary?.SetActive(_relicData.Grade == GradeNames.Legendary);
		}

		private void StopGradeParticle()
		{
			if (GradeParticles != null)
			{
				for (int i = 0; i < GradeParticles.Length; i++)
				{
					var main = GradeParticles[i].main;
					// Looping is turned off rather than the objects being deactivated, so each
					// system stops after its current cycle.
					main.loop = false;
				}
			}

			ParticleNormal?.SetActive(false);
			ParticleMagic?.SetActive(false);
			ParticleRare?.SetActive(false);
			ParticleLegendary?.SetActive(false);
		}

		protected override void PickAndSetCandidates()
		{
		}

		private void SpawnRelicChangePopup()
		{
			Singleton<RelicCollectionManager>.Instance.SpawnRelicChangePopup(RelicName, OnDespawnRelicChangePopup);
		}

		private void OnDespawnRelicChangePopup(bool isSwappedRelic)
		{
			// Only a relic that was not swapped in is dropped on the ground.
			if (!isSwappedRelic)
			{
				Singleton<RelicCollectionManager>.Instance.ThrowGroundRelic(RelicName);
			}
		}

		protected override void SpawnDetails()
		{
			DespawnDetails();
			if (RelicName != RelicNames.None)
			{
				_details = ResourcesManager.SpawnIngameDetails(UIDetailsNames.IngameRelic, UIDetailPoint);
				if (_details != null)
				{
					if (_details is UIIngameRelicDetails relicDetails)
					{
						relicDetails.Setup(RelicName, false);
						relicDetails.SetPreview();
					}
				}
			}
		}

		public override void RefreshPrice()
		{
			if (DataValidator.IsValid(_relicData))
			{
				SetPrice(CurrencyNames.Gold, _relicData.BuyPrice);
				Log.Info(LogTags.Sell,
					$"유물({BeldeRen.StringGetter.GetString(RelicName)}, {RelicName})의 가격({Price.ToSelectString()})을 설정합니다.");
			}
		}
	}
}
