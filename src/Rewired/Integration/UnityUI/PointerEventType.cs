/*
 * Tags a pointer as mouse or touch; explicit values 0 and 1 stay fixed if members are reordered.
 */
#pragma warning disable 0649
#pragma warning disable 0162
#pragma warning disable 219
#pragma warning disable 0618

namespace Rewired.Integration.UnityUI {
    using UnityEngine.EventSystems;
    using UnityEngine;
    using UnityEngine.Assertions;

    public enum PointerEventType {
        Mouse = 0,
        Touch = 1
    }
}
