/*
 * Holds the CinemachineVirtualCamera on its own GameObject, which AutoGetComponents fills in
 * through GetComponent.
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
    /// 이벤트 시 사용할 가상 카메라
    /// </summary>
    public class VirtaulEventCamera : XBehaviour
    {
        public CinemachineVirtualCamera VirtualCamera;

        public override void AutoGetComponents()
        {
            VirtualCamera = GetComponent<CinemachineVirtualCamera>();
        }

        public void Setup()
        {

        }
    }
}
