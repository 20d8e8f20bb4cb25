/*
 * Keeps track of interaction objects that enter and leave a 2D trigger, and keeps one of them
 * selected as NearestInteraction for the owning character. Trigger callbacks filter colliders by
 * tag and layer mask, then call Register or Unregister. These set the object's Detector
 * back-reference and call StartSorting. Sorting picks the entry with the highest select priority
 * and uses distance to Owner to break ties, then moves Select and Deselect onto the winner. While
 * two or more entries are tracked, a coroutine repeats this every SORT_INTERVAL_TIME seconds.
 * Disabling and OnDeath deselect, clear the list and stop sorting.
 */
using System.Collections;
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// Interaction Object를 감지하는 컴포넌트로 Trigger 컴포넌트를 포함하는 게임 오브젝트에 부착되어야 합니다.
    /// </summary>
    public class TSInteractDetector : XBehaviour
    {
        /// <summary>
        /// Distances are measured from this character's position, and it is passed to TryOperate;
        /// AutoGetComponents finds it on a parent.
        /// </summary>
        public TSCharacter Owner;
        public BoxCollider2D TriggerCollider;
        /// <summary>
        /// A collider counts only when both this tag and TargetLayerMask match.
        /// </summary>
        public GameTags TargetTag;
        public LayerMask TargetLayerMask;
        public Vector2 InteractionOffset;

        /// <summary>
        /// Can hold destroyed entries, which RemoveNull and GetNearestInteraction remove.
        /// </summary>
        private List<InteractionObject> _interactions;
        /// <summary>
        /// Non-null only while the periodic sort loop runs, which keeps StartSorting from starting
        /// a second loop.
        /// </summary>
        private Coroutine _sortCoroutine;

        public InteractionObject NearestInteraction { get; private set; }

        public const float SORT_INTERVAL_TIME = 0.25f;

        #region MonoBehaviour

        public override void AutoGetComponents()
        {
            Owner = this.FindFirstParentComponent<TSCharacter>();
            TriggerCollider = GetComponent<BoxCollider2D>();
        }

        public override void AutoSetting()
        {
            Layer = TSLayers.Detectable;
            TargetTag = GameTags.Interaction;
            TargetLayerMask = TSLayerEx.ConcatLayer(TSLayers.DropObject, TSLayers.Friendlies, TSLayers.InteractionObject);
        }

        public override void AutoNaming()
        {
        }

        protected void Awake()
        {
            _interactions = new List<InteractionObject>();
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            // Drops any destroyed entries before detection resumes.
            DataValidator.RemoveNull(_interactions);
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();

            // Deselects before the list is cleared, so the selected object is not left in the
            // selected state.
            ResetNearestInteraction();
            foreach (var target in _interactions)
            {
                if (target != null)
                {
                    // Clears the back-reference that Register set.
                    target.Detector = null;
                }
            }
            _interactions.Clear();
            StopSorting();
        }

        //----- 콜라이더 -----

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision == null ||
                collision.CompareTag(TargetTag) == false)
            {
                return;
            }

            if (collision.IsInMask(TargetLayerMask) == false)
            {
                return;
            }

            var interaction = collision.GetComponentNoAlloc<InteractionObject>();
            if (interaction == null)
            {
                return;
            }

            // An object flagged to operate on select is operated at once when Owner passes
            // TryOperate, and it is still registered afterward.
            if (interaction.UseOperateOnSelect)
            {
                Log.Info(LogTags.Interaciton, $"[Detector] 선택 시 자동 획득되는 상호작용 오브젝트를 감지합니다. {interaction.GetHierarchyName()}");
                if (interaction.TryOperate(Owner))
                {
                    interaction.Operate();
                }
            }

            Register(interaction);
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            if (collision == null ||
                collision.CompareTag(TargetTag) == false)
            {
                return;
            }

            if (collision.IsInMask(TargetLayerMask) == false)
            {
                return;
            }

            var interaction = collision.GetComponent<InteractionObject>();
            if (interaction != null)
            {
                Unregister(interaction);
            }
        }

        #endregion MonoBehaviour

        public bool Contains(InteractionObject interactionObject)
        {
            return _interactions.Contains(interactionObject);
        }

        public void Register(InteractionObject interactionObject)
        {
            // Duplicates are ignored, so entering twice does not add a second entry.
            if (_interactions.Contains(interactionObject))
            {
                return;
            }

            Log.Info(LogTags.Interaciton, "[Detector] 감지한 상호작용 오브젝트를 등록합니다. {0}", interactionObject.GetHierarchyName());

            _interactions.Add(interactionObject);
            interactionObject.Detector = this;

            // Sorts right away so the new entry can take the selection.
            StartSorting();
        }

        public void Unregister(InteractionObject interactionObject)
        {
            if (_interactions.Contains(interactionObject) == false)
            {
                return;
            }

            Log.Info(LogTags.Interaciton, "[Detector] 감지한 상호작용 오브젝트를 등록 해제합니다. {0}", interactionObject.GetHierarchyName());

            _interactions.Remove(interactionObject);
            interactionObject.Detector = null;

            // If this was the last entry, the sort resets the current selection.
            StartSorting();
        }

        /// <summary>
        /// Unlike Unregister, this neither clears each object's Detector nor deselects it, which is
        /// why OnDeath calls DeselectAll first.
        /// </summary>
        private void UnregisterAll()
        {
            Log.Info(LogTags.Interaciton, $"[Detector] 감지한 상호작용 오브젝트를 모두 등록해제합니다.");
            _interactions.Clear();
            NearestInteraction = null;
        }

        public void OnDeath()
        {
            // Deselects while the list is still filled, because UnregisterAll empties it.
            DeselectAll();
            StopSorting();
            UnregisterAll();
        }

        private void StartSorting()
        {
            // If a loop is already running, its next tick picks up the change. Otherwise this
            // sorts once now and starts the loop only when two or more entries remain.
            if (_sortCoroutine == null)
            {
                Sort();

                if (_interactions.Count > 1)
                {
                    _sortCoroutine = StartXCoroutine(ProcessSorting());
                }
            }
        }

        private void StopSorting()
        {
            Log.Info(LogTags.Interaciton, $"[Detector] 상호작용 오브젝트 감지를 중단합니다.");
            StopXCoroutine(ref _sortCoroutine);
        }

        private IEnumerator ProcessSorting()
        {
            // The count is checked after each sort, so an entry removed during the wait is still
            // handled by one more Sort before the loop ends.
            while (_interactions.Count > 1)
            {
                yield return new WaitForSeconds(SORT_INTERVAL_TIME);
                Sort();
            }

            Log.Info(LogTags.Interaciton, $"[Detector] 상호작용 오브젝트 감지를 종료합니다.");
            // Clearing the handle lets StartSorting begin a new loop later.
            _sortCoroutine = null;
        }

        public void OnOpeate()
        {
            // Refreshes the selection at once instead of waiting for the next tick.
            Sort();
        }

        public void Sort()
        {
            DataValidator.RemoveNull(_interactions);

            if (_interactions.Count > 0)
            {
                if (TrySetNearestInteraction())
                {
                    return;
                }
            }

            // Reached when the list is empty or no entry could be selected, so any current
            // selection is dropped.
            ResetNearestInteraction();
        }

        private InteractionObject GetNearestInteraction()
        {
            if (_interactions.Count == 0)
            {
                return null;
            }

            // The extreme starting values let the first non-null entry always win.
            float minDistance = float.MaxValue;
            int maxPriority = int.MinValue;
            InteractionObject target = null;

            // Goes backwards so RemoveAt does not skip the next entry.
            for (int i = (_interactions.Count - 1); i >= 0; --i)
            {
                var interaction = _interactions[i];
                if (interaction == null)
                {
                    _interactions.RemoveAt(i);

                    continue;
                }

                int priority = interaction.GetSelectPriority();
                float distance = Vector3.Distance(Owner.transform.position, interaction.transform.position);
                // For example, A with priority 2 at distance 5 beats B with priority 1 at distance
                // 1. At equal priority the closer entry wins. On an exact tie the first one
                // visited, which has the highest index, is kept.
                if (priority > maxPriority || (priority == maxPriority && distance < minDistance))
                {
                    maxPriority = priority;
                    minDistance = distance;
                    target = interaction;
                }
            }

            return target;
        }

        private bool TrySetNearestInteraction()
        {
            var nearest = GetNearestInteraction();
            if (nearest == null)
            {
                return false;
            }

            // An entry that refuses selection stops being tracked. Unregister may sort again at
            // once when no loop is running.
            if (nearest.TrySelect() == false)
            {
                Unregister(nearest);
                return false;
            }

            if (NearestInteraction == null)
            {
                NearestInteraction = nearest;
                NearestInteraction.Select();

                Log.Info(LogTags.Interaciton, $"[Detector] 가장 가까운 상호작용 오브젝트를 선택 후 설정합니다. {NearestInteraction.GetHierarchyName()}");
                return true;
            }
            else
            {
                // The old entry is deselected before the new one is selected. When the winner is
                // unchanged, nothing happens.
                if (NearestInteraction != nearest)
                {
                    NearestInteraction.Deselect();
                    Log.Info(LogTags.Interaciton, $"[Detector] 가장 가까운 상호작용 오브젝트를 선택 해제합니다. {NearestInteraction.GetHierarchyName()}");

                    NearestInteraction = nearest;
                    NearestInteraction.Select();
                    Log.Info(LogTags.Interaciton, $"[Detector] 가장 가까운 상호작용 오브젝트를 선택 후 설정합니다. {NearestInteraction.GetHierarchyName()}");
                }

                return true;
            }
        }

        private void ResetNearestInteraction()
        {
            if (NearestInteraction != null)
            {
                Log.Info(LogTags.Interaciton, $"[Detector] 가장 가까운 상호작용 오브젝트를 선택해제 후 초기화합니다. {NearestInteraction.GetHierarchyName()}");
                NearestInteraction.Deselect();
                NearestInteraction = null;
            }
        }

        public bool CompareNearestInteraction(InteractionObject InteractionObject)
        {
            // Passing null returns false even when nothing is selected.
            return NearestInteraction != null && NearestInteraction == InteractionObject;
        }

        private void DeselectAll()
        {
            foreach (var target in _interactions)
            {
                // The null-conditional skips destroyed entries.
                target?.Deselect();
            }
        }
    }
}
