// Stand-in for UnityEngine.RigidbodyConstraints2D (Unity engine): axes a Rigidbody2D may not move along.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezePosition = 3,
        FreezeAll = 7,
    }
}
