/*
 * A speech bubble that plays a sequence of dialogue lines. Setup stores the lines, the talker
 * transforms and the pause length, then starts at index 0. Each line moves the bubble to the
 * transform at its TalkerIndex, replaces name placeholders and types the text. When typing
 * completes, the callback registered in Awake waits _duration seconds, then types the next line or
 * despawns. Despawn invokes the single despawn callback and clears it first.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UISpeechText : XBehaviour
    {
        public AutoDespawn Despawner;
        public UIFollowObject FollowObject;
        public UITypingText TypingText;

        private StringExtraDialogueData[] _datas;
        private Transform[] _parents;
        private int _currentIndex;
        private float _duration;

        private UnityAction _onDespawnEvent;

        public override void AutoGetComponents()
        {
            Despawner = GetComponent<AutoDespawn>();
            FollowObject = GetComponent<UIFollowObject>();
            TypingText = GetComponentInChildren<UITypingText>();
        }

        private void Awake()
        {
            // Registered once in Awake and not unregistered here, so pooled reuse keeps the same
            // completion handler.
            TypingText?.RegisterCompleteTyping(OnCompletedTyping);
        }

        public void Despawn()
        {
            // The callback runs before it is cleared, so it fires exactly once per despawn and
            // never carries over to the next use from the pool.
            CallDespawnEvent();
            UnregisterDespawnEvent();

            Despawner?.Despawn();
        }

        public void Setup(StringExtraDialogueData[] datas, Transform[] parents, float speechDuration)
        {
            _datas = datas;
            _parents = parents;
            _duration = speechDuration;
            // Resetting the index makes a reused bubble start from the first line.
            _currentIndex = 0;

            // Null or empty data types nothing here.
            if (TryTyping())
            {
                StartTyping();
            }
        }

        private bool TryTyping()
        {
            if(_datas.IsValid() && _datas.Length > _currentIndex)
            {
                return true;
            }
            return false;
        }

        private void StartTyping()
        {
            if (_datas != null && _datas.Length > _currentIndex)
            {
                StringExtraDialogueData data = _datas[_currentIndex];
                SetFollowByTalkerPoint(data);

                if (TypingText != null)
                {
                    string dialogue = data.GetString();
                    // The four replacements run in this order on the localized string before it is
                    // typed.
                    dialogue = dialogue.ReplaceAreaName();
                    dialogue = dialogue.ReplaceStageName();
                    dialogue = dialogue.ReplaceMonsterName();
                    dialogue = dialogue.ReplaceNPCName();

                    TypingText.Setup(dialogue);
                    TypingText.StartTyping();
                }

                _currentIndex++;
            }
        }

        private void SetFollowByTalkerPoint(StringExtraDialogueData dialogueData)
        {
            if (FollowObject != null)
            {
                // An out-of-range TalkerIndex logs an error and leaves the previous follow target,
                // but the line is still typed.
                if(_parents.Length > dialogueData.TalkerIndex && dialogueData.TalkerIndex >= 0)
                {
                    Transform parent = _parents[dialogueData.TalkerIndex];
                    FollowObject.Setup(parent);
                }
                else
                {
                    Log.Error("{0} 대화의 화자 위치가 설정되지 않았습니다. 화자 위치: {1}", dialogueData.ID, dialogueData.TalkerIndex);
                }
            }
        }

        private void OnCompletedTyping()
        {
            CoroutineNextTimer(_duration, MoveOnNextSentence);
        }

        private void MoveOnNextSentence()
        {
            if (TryTyping())
            {
                StartTyping();
            }
            else
            {
                Despawn();
            }
        }

        public void RegisterDespawnEvent(UnityAction action)
        {
            // This assignment replaces any earlier callback, so only one can be registered at a
            // time.
            _onDespawnEvent = action;
        }

        public void UnregisterDespawnEvent()
        {
            _onDespawnEvent = null;
        }

        private void CallDespawnEvent()
        {
            _onDespawnEvent?.Invoke();
        }
    }
}
