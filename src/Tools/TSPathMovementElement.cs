/*
 * One serializable path point: a position to move toward and its delay in seconds.
 */
using System;
using UnityEngine;

namespace ObmeRix.Tools
{
    [Serializable]
    public class TSPathMovementElement
    {
        [Tooltip("객체가 따라갈 경로를 구성하는 점")]
        public Vector3 PathElementPosition;

        [Tooltip("각 노드와 관련된 지연(초)")]
        public float Delay;
    }
}
