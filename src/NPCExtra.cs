/*
 * Shows this NPC's stage-specific dialogue once, when a collider tagged as a character and on the
 * player layer mask enters its 2D trigger. OnStart looks up the dialogue entries by the parent
 * StageSystem's name and TalkerName. A spawned speech text then gets those entries, TalkerPoints
 * and SpeechDuration. When the speech despawns, its callback marks the NPC as talked and records
 * completion in the selected profile. TrySpawnSpeech checks that record first, so a finished
 * dialogue is not shown again.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.Stage;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class NPCExtra : BeldeRen.XBehaviour
    {
        public string TalkerName;
        public float SpeechDuration;
        public Transform[] TalkerPoints;

        /// <summary>
        /// Only the first entry's Order is used, together with TalkerName, as the completion key.
        /// </summary>
        private StringExtraDialogueData[] _datas;
        private UISpeechText _speechText;
        private bool _isTalked;

        private bool IsTalking => _speechText != null;
        private VProfile ProfileInfo => GameApp.GetSelectedProfile();

        public override void AutoGetComponents()
        {
            TalkerPoints = this.FindTransformsInChildrenWithName("Speech Point");
        }

        protected override void OnStart()
        {
            base.OnStart();

            // With no StageSystem parent, _datas stays null.
            StageSystem stage = this.FindFirstParentComponent<StageSystem>();
            if (stage != null)
            {
                _datas = JsonDataManager.GetStringExtraDialogueData(stage.Name, TalkerName);
            }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (IsTalking)
            {
                return;
            }

            if (_isTalked)
            {
                return;
            }

            if (GameTagComparer.CompareTag(collision, GameTags.Character))
            {
                if (collision.IsInMask(TSLayers.Mask.Player))
                {
                    if (TrySpawnSpeech())
                    {
                        SpawnSpeech();
                    }
                }
            }
        }

        private bool TrySpawnSpeech()
        {
            if (_speechText != null)
            {
                // 즉시 실행을 중단합니다.
                return false;
            }

            /// 데이블 데이타 유효성 검사
            if (!DataValidator.IsValid(_datas))
            {
                return false;
            }

            if (ProfileInfo.Dialogue.IsCompleted(TalkerName, _datas[0].Order))
            {
                // 이미 완료된 대화 지문이면 종료
                return false;
            }

            return true;
        }

        private void SpawnSpeech()
        {
            _speechText = ResourcesManager.SpawnSpeechText();
            // A null spawn leaves IsTalking false, so a later trigger entry tries again.
            if (_speechText != null)
            {
                _speechText.Setup(_datas, TalkerPoints, SpeechDuration);
                _speechText.RegisterDespawnEvent(OnDespawnSpeech);
            }
        }

        private void OnDespawnSpeech()
        {
            _isTalked = true;
            // Clearing the reference reopens IsTalking, but _isTalked still blocks further
            // triggers for this component.
            _speechText = null;

            ProfileInfo.Dialogue.Complete(TalkerName, _datas[0].Order);
        }
    }
}
