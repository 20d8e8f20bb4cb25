/*
 * Declares serializable UnityEvent types, without arguments and with PointerEventData, that Unity
 * can serialize as fields.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BeldeRen;
using UnityEngine.Events;
using DG.Tweening;

namespace ObmeRix
{
    [System.Serializable]
    public class SelectableOverEvent : UnityEvent { }
    [System.Serializable]
    public class SelectableEvent : UnityEvent<PointerEventData> { }
}
