/*
 * Places an area projectile at the player's position, at the player's ground point, or at the
 * player's x with its own height, and shows its renderer only while enabled. When IsStopEdge is
 * set, Initialization first casts four short rays from offset points around the projectile. The
 * projectile snaps to the player only when both downward rays find obstacles and neither side ray
 * hits a wall. If a side ray hits a wall, the projectile is pushed horizontally and keeps that
 * pushed position. OnDrawGizmosSelected draws the same four rays so the offsets can be tuned in
 * the editor.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Projectiles
{
	public class AreaPointProjectile : Projectile
	{
		public override ProjectileMotionTypes Motion
		{
			get
			{
				return ProjectileMotionTypes.AreaPoint;
			}
		}

		//=====================================================================
		// 변수
		//=====================================================================
		public bool ChangeWaitLayerToAttack = false;
		public bool IsGroundedPosition;
		public bool IsStartGrounded = false;

		public bool IsStopEdge = false;
		public Vector2 OffsetLeftDownRay;
		public Vector2 OffsetLeftRay;
		public Vector2 OffsetRightDownRay;
		public Vector2 OffsetRightRay;

		public Vector3 StartPosition;


		//=====================================================================
		// 오버라이딩
		//=====================================================================
		public override void Initialization()
		{
			base.Initialization();

			// RefreshPosition runs only when CheckDrawRay returns true. With IsStopEdge off it
			// always returns true, so the projectile always snaps to the player.
			if (CheckDrawRay())
			{
				RefreshPosition();
			}
		}

		protected override void OnEnabled()
		{
			base.OnEnabled();
			ActiveRenderer();

			// When this flag is set, each enable moves the renderer to the MonsterCharacter
			// sorting layer through SetProcess.
			if (ChangeWaitLayerToAttack)
			{
				SetProcess();
			}
		}

		protected override void OnDisabled()
		{
			base.OnDisabled();
			DeactiveRenderer();
		}

		private void SetProcess()
		{
			SetAreaGuideLayer();
		}

		public void SetAreaGuideLayer()
		{
			Renderer.SetSortingLayer(SortingLayerNames.MonsterCharacter);
		}

		//=====================================================================
		// 능력치
		//=====================================================================

		private void RefreshPosition()
		{
			// With no player the projectile keeps the position it was spawned at.
			if (Singleton<CharacterManager>.Instance.Player != null)
			{
				// 캐릭터 기준이 아닌 바닥을 기준으로 소환함
				if (IsGroundedPosition)
				{
					// 플레이어의 x과 자신의 y로 위치를 고정합니다.
					if (IsStartGrounded)
					{
						transform.position = new Vector2(Singleton<CharacterManager>.Instance.Player.position.x, transform.position.y);
					}
					// 플레이어 기준으로 가까운 Obstacles 레이어가 이는 땅을 찾아 y값을 가져옵니다.
					else
					{
						transform.position = Singleton<CharacterManager>.Instance.Player.GroundPosition;
					}
				}
				else
				{
					transform.position = Singleton<CharacterManager>.Instance.Player.position;
				}
			}
		}

		private bool CheckDrawRay()
		{
			// The ray lengths here (1.5 down, 0.5 sideways) match the gizmo rays below, so the
			// gizmos show exactly what is tested.
			if (IsStopEdge)
			{
				var hitGroundLeft = Physics2D.Raycast((Vector2)transform.position + OffsetLeftDownRay,
					Vector3.down, 1.5f, TSLayers.Mask.Obstacles);

				var hitWallLeft = Physics2D.Raycast((Vector2)transform.position + OffsetLeftRay, Vector3.left,
					0.5f, TSLayers.Mask.Obstacles);

				var hitGroundRight = Physics2D.Raycast((Vector2)transform.position + OffsetRightDownRay,
					Vector3.down, 1.5f, TSLayers.Mask.Obstacles);

				var hitWallRight = Physics2D.Raycast((Vector2)transform.position + OffsetRightRay,
					Vector3.right, 0.5f, TSLayers.Mask.Obstacles);

				// Missing ground under either side point counts as an edge. The method returns
				// false and the position stays unchanged.
				if (!hitGroundLeft || !hitGroundRight)
				{
					return false;
				}

				// The left wall is checked first, so when both sides hit only the left push
				// applies. The push equals the owner-to-hit-object distance: an owner 3 units from
				// the wall's transform moves the projectile 3 units right.
				if (hitWallLeft || hitWallRight)
				{
					if (hitWallLeft)
					{
						float dis = Vector2.Distance(Owner.transform.position, hitWallLeft.transform.position);
						transform.position += new Vector3(dis, 0f);
					}
					else if (hitWallRight)
					{
						float dis = Vector2.Distance(Owner.transform.position, hitWallRight.transform.position);
						transform.position -= new Vector3(dis, 0f);
					}

					return false;
				}
			}

			return true;
		}

		void OnDrawGizmosSelected()
		{
			if (IsStopEdge)
			{
				Gizmos.color = Color.red;
				Gizmos.DrawRay((Vector2)transform.position + OffsetLeftDownRay, Vector3.down * 1.5f);
				Gizmos.DrawRay((Vector2)transform.position + OffsetRightDownRay, Vector3.down * 1.5f);
				Gizmos.DrawRay((Vector2)transform.position + OffsetLeftRay, Vector3.left * 0.5f);
				Gizmos.DrawRay((Vector2)transform.position + OffsetRightRay, Vector3.right * 0.5f);
			}
		}
	}
}
