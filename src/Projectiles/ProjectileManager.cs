/*
 * Keeps the list of live projectiles and steps each one's physics from a single PhysicsUpdate
 * call. Add and Remove ignore null, keep entries unique and log each change. Clear empties the
 * list without despawning anything. DespawnAll ends every listed projectile.
 */
using System.Collections.Generic;
using BeldeRen;

namespace ObmeRix.Projectiles
{
	public class ProjectileManager : Singleton<ProjectileManager>
	{
		//=====================================================================
		// 변수
		//=====================================================================
		public List<Projectile> Projectiles = new List<Projectile>();


		public void PhysicsUpdate()
		{
			for (int i = 0; i < Projectiles.Count; i++)
			{
				// Null entries are skipped but stay in the list.
				if (Projectiles[i] != null)
				{
					Projectiles[i].PhysicsUpdate();
				}
			}
		}

		public void Add(Projectile projectile)
		{
			if (projectile == null)
			{
				return;
			}

			if (Projectiles.Contains(projectile))
			{
				return;
			}

			Projectiles.Add(projectile);
			Log.Info(LogTags.Projectile, "[Manager] {0} 인게임 발사체를 등록합니다.", projectile.Name.ToLogString());
		}

		public void Remove(Projectile projectile)
		{
			if (projectile == null)
			{
				return;
			}

			if (!Projectiles.Contains(projectile))
			{
				return;
			}

			Projectiles.Remove(projectile);
			Log.Info(LogTags.Projectile, "[Manager] {0} 인게임 발사체를 등록 해제합니다.", projectile.Name.ToLogString());
		}

		public void Clear()
		{
			Projectiles.Clear();
			Log.Info(LogTags.Projectile, "[Manager] 인게임 내 모든 발사체를 등록 해제합니다.");
		}

		//=====================================================================
		// 사용자 입력
		//=====================================================================
		public void DespawnAll()
		{
			for (int i = 0; i < Projectiles.Count; i++)
			{
				if (Projectiles[i] == null)
				{
					continue;
				}

				// 체력을 가지는 발사체라면 죽음 상태를 통해서 비활성화
				if (Projectiles[i].Vital != null)
				{
					Projectiles[i].Vital.Life.Suicide();
				}
				else
				{
					Projectiles[i].Despawn();
				}
			}
		}
	}
}
