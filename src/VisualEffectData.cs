/*
 * Serializable struct pairing an effect prefab with three point types, spawn, origin and target,
 * each followed by its offset vector.
 */
using System;

using UnityEngine;

namespace ObmeRix
{
    [Serializable]
    public struct VisualEffectData
    {
        public GameObject Prefab;
        public PointTypes SpawnPointType;
        public Vector3 SpawnOffset;
        public PointTypes OriginPointType;
        public Vector3 OriginOffset;
        public PointTypes TargetPointType;
        public Vector3 TargetOffset;
    }
}
