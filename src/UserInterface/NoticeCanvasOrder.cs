/*
 * Manages the notice canvas layer. It binds four named anchor rects and tags itself with the
 * notice order name. It keeps at most one quest notice alive under the quest rect:
 * SpawnQuestNotice creates that notice on first use and afterwards reuses it, rewriting only its
 * content. A despawn callback clears the cached reference, so the next call spawns a fresh notice.
 */
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class NoticeCanvasOrder : CanvasOrder
    {
        public RectTransform QuestRect;
        public RectTransform SoliloquyRect;
        public RectTransform EventMessageRect;
        public RectTransform CenterRect;

        /// <summary>
        /// Cached single quest notice; it is null until the first spawn, and null again after the
        /// notice despawns.
        /// </summary>
        private UIQuestNotice _questNotice;

        public override void AutoGetComponents()
        {
            QuestRect = this.FindComponent<RectTransform>("#Quest");
            SoliloquyRect = this.FindComponent<RectTransform>("#Soliloquy");
            EventMessageRect = this.FindComponent<RectTransform>("#EventMessage");
            CenterRect = this.FindComponent<RectTransform>("#Center");
        }

        public override void AutoSetting()
        {
            OrderName = CanvasOrderNames.Notice;
        }

        public UIQuestNotice SpawnQuestNotice(string content)
        {
            if (_questNotice == null)
            {
                _questNotice = ResourcesManager.SpawnPrefab<UIQuestNotice>("UIQuestNotice", QuestRect);
                if (_questNotice != null)
                {
                    // Both the local and the anchored positions are zeroed, so the notice sits
                    // exactly at the quest rect's origin.
                    _questNotice.transform.localPosition = Vector3.zero;
                    _questNotice.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                    // Without this callback the field would keep pointing at a despawned object,
                    // and later calls would reuse it instead of spawning a new one.
                    _questNotice.RegisternDespawnCallback(OnDespawnQuestNotice);
                }
            }

            if (_questNotice != null)
            {
                _questNotice.Setup(content);
            }

            return _questNotice;
        }

        private void OnDespawnQuestNotice()
        {
            _questNotice = null;
        }
    }
}
