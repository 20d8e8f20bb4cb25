/*
 * Moves the player to TeleportPoint behind a screen fade when operated. Operate starts
 * ProcessTeleport only when no run is in progress. The coroutine blocks input and waits for the
 * fade-in. It then zeroes camera lookahead, x damping and soft-zone width so the camera snaps, and
 * places the player on the ground below the point. Finally it restores the camera settings in two
 * stages and unblocks input. Its waits are built from the same fade fields the fader uses.
 */
using System.Collections;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.Setting;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
namespace ObmeRix
{
    public class Teleporter : MapObject
    {
        public Transform TeleportPoint; 	     /// <summary> 캐릭터 텔레포트 위치 </summary>
        public bool UseCheckGround;                /// <summary> 지형 체크 사용 (생성시점에 아래로 Ray를 쏘아 지형을 체크한다) </summary>
        public Vector2 SpawnOffsetForCheckGround;          /// <summary> 체크 지형 오프셋 </summary>
        public float TeleportWaitTime; 	        /// <summary> 상호작용 애니메이션 후 캐릭터 전환 대기시간 </summary>
        public float FadeInDuration; 	        /// <summary> 페이드인 시간 </summary>
        public float FadeOutDuration; 	        /// <summary> 페이드아웃 시간 </summary>
        public float FadeOutDelayTime; 	        /// <summary> 페이드아웃 시작 대기시간 </summary>
        private Coroutine _teleportCoroutine;

        public override void AutoGetComponents()
        {
            TeleportPoint = this.FindTransform("#Point/TeleportPoint");
        }

        public override string GetInteractionString()
        {
            return JsonDataManager.FindStringClone("Teleport");
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
            if (UseCheckGround)
            {
                // Snaps the object onto the first obstacle within 10 units below it, plus the
                // offset; with no hit, it stays where it spawned.
                RaycastHit2D hit = Physics2D.Raycast(position, Vector3.down, 10.0f, TSLayers.Mask.Obstacles);
                if (hit)
                {
                    position = hit.point + SpawnOffsetForCheckGround;
                }
            }
        }

        public override void Operate()
        {
            base.Operate();

            // A second Operate during a teleport still runs base.Operate but starts no new
            // sequence; the field is cleared at the end of ProcessTeleport.
            if (_teleportCoroutine == null)
            {
                _teleportCoroutine = StartXCoroutine(ProcessTeleport());
            }
        }

        private IEnumerator ProcessTeleport()
        {
            Singleton<GameSetting>.Instance.Input.BlockCharacterInput();
            if (UseCharacterInteractAnimationOnOperate)
            {
                // The extra wait applies only when the interact animation plays, giving that
                // animation time before the fade.
                yield return new WaitForSeconds(TeleportWaitTime);
            }
            SpawnUIFader();
            yield return new WaitForSeconds(FadeInDuration);

            CameraManager.Instance.Controller.SetLookheadTime(0f);
            CameraManager.Instance.Controller.SetXDamping(0f);
            CameraManager.Instance.Controller.SetSoftZoneWidth(0f);

            Teleport();

            Singleton<CharacterManager>.Instance.Player.CharacterAnimator.PlayTeleportAnimation();

            // Example: a FadeOutDuration of 0.5 and a FadeOutDelayTime of 0.2 give a 0.7 s wait,
            // matching the fader's delayed fade-out, before damping and lookahead return.
            yield return new WaitForSeconds(FadeOutDuration + FadeOutDelayTime);

            CameraManager.Instance.Controller.ResetXDamping();
            CameraManager.Instance.Controller.ResetLookheadTime();

            // Soft-zone width is restored half a second later than damping and lookahead.
            yield return new WaitForSeconds(0.5f);

            CameraManager.Instance.Controller.ResetSoftZoneWidth();

            Singleton<GameSetting>.Instance.Input.UnblockCharacterInput();
            _teleportCoroutine = null;
        }

        /// <summary>
        /// Casts 3 units down from TeleportPoint, or from this object, and places the player half
        /// its height above the hit. If nothing is hit, the cast origin is used in place of the hit.
        /// </summary>
        private void Teleport()
        {
            if (Singleton<CharacterManager>.Instance.Player != null)
            {
                // Example: a player Height of 2 puts the player 1 unit above the hit point.
                Vector3 offset = Vector3.up * (Singleton<CharacterManager>.Instance.Player.Height * 0.5f);
                if (TeleportPoint != null)
                {
                    RaycastHit2D hit = Physics2D.Raycast(TeleportPoint.position, Vector2.down, 3.0f, TSLayers.Mask.Obstacles);
                    Singleton<CharacterManager>.Instance.Player.position = (hit ? (Vector3)hit.point : TeleportPoint.position) + offset;
                }
                else
                {
                    RaycastHit2D hit = Physics2D.Raycast(position, Vector2.down, 3.0f, TSLayers.Mask.Obstacles);
                    Singleton<CharacterManager>.Instance.Player.position = (hit ? (Vector3)hit.point : position) + offset;
                }
            }
        }

        protected void SpawnUIFader()
        {
            UIFader fader = ResourcesManager.SpawnUIFader();
            if (fader != null)
            {
                // The fade-in starts at once, and the fade-out waits FadeOutDelayTime, the same
                // delay ProcessTeleport adds to its wait.
                fader.SetFadeInTime(FadeInDuration, 0f);
                fader.SetFadeOutTime(FadeOutDuration, FadeOutDelayTime);
                fader.FadeInOut();
            }
        }
    }
}
