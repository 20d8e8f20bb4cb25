/*
 * Keeps the virtual camera on this GameObject following the player character. Whenever the
 * player-spawned or stage-spawned global event fires, the follow target is reset to the
 * CharacterManager's current player transform. Handlers are added in RegisterGlobalEvent and
 * removed in UnregisterGlobalEvent with the same delegates, so the two lists must stay matched.
 * Other code can also point the camera at any transform through SetFollowTarget.
 */
using Cinemachine;
using UnityEngine;
using DG.Tweening;

using BeldeRen;
using ObmeRix.UserInterface;
using ObmeRix.Data;
using ObmeRix.Stage;
using Rewired;

namespace ObmeRix
{
    /// <summary>
    /// 가상 화면의 팔로우 설정
    /// </summary>
    public class CineCameraFollow : XBehaviour
    {
        public CinemachineVirtualCamera VirtualCamera;

        public override void AutoGetComponents()
        {
            VirtualCamera = GetComponent<CinemachineVirtualCamera>();
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            GlobalEvent<bool>.Register(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
            GlobalEvent<StageNames>.Register(GlobalEventType.STAGE_SPAWNED, this.OnStageSpawned);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent<bool>.Unregister(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
            GlobalEvent<StageNames>.Unregister(GlobalEventType.STAGE_SPAWNED, this.OnStageSpawned);
        }

        /// <summary>
        /// The flag is ignored; any spawn re-targets the player.
        /// </summary>
        void OnPlayerCharacterSpawned(bool isCreatePlayer)
        {
            SetFollowPlayer();
        }

        void OnStageSpawned(StageNames stageName)
        {
            SetFollowPlayer();
        }

        public void SetFollowTarget(Transform target)
        {
            if (VirtualCamera != null && target != null)
            {
                VirtualCamera.Follow = target;
            }
        }

        public void SetFollowPlayer()
        {
            // If no player exists yet, the previous Follow target is kept.
            if (VirtualCamera != null && Singleton<CharacterManager>.Instance.Player != null)
            {
                VirtualCamera.Follow = Singleton<CharacterManager>.Instance.Player.transform;
            }
        }
    }
}
