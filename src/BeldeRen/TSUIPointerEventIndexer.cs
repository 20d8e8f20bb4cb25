/*
 * Assigns consecutive selection indexes and left/right or up/down neighbour indexes to a list of
 * TSUIPointerEvent children, so that selection can step between them in order. AutoGetComponents
 * fills the list from the hierarchy. IndexHorizontal and IndexVertical then walk the list, number
 * only the active entries starting at DefaultIndex, and can join the first and last entries. Both
 * indexers are marked Conditional on UNITY_EDITOR, so calls to them are compiled only when that
 * symbol is defined.
 */
using System.Diagnostics;
using ObmeRix;

namespace BeldeRen
{
    public class TSUIPointerEventIndexer : XBehaviour
    {
        /// <summary>
        /// First SelectIndex handed out; the active entries count up from it.
        /// </summary>
        public int DefaultIndex;
        public TSUIPointerEvent[] PointerEvents;
        public bool IsHorizontal = false;
        /// <summary>
        /// When set, the first and last active entries point at each other, which closes the chain
        /// into a ring.
        /// </summary>
        public bool IsCycling = false;

        public override void AutoGetComponents()
        {
            // The order returned here is hierarchy order, and it sets the numbering; without
            // includeInactive, components on inactive GameObjects are not collected.
            PointerEvents = GetComponentsInChildren<TSUIPointerEvent>();
        }

        [Conditional("UNITY_EDITOR")]
        void IndexHorizontal()
        {
            if (PointerEvents != null)
            {
                // index counts the active entries seen so far, and lastIndex keeps the array
                // position of the latest one for the wrap step.
                int index = 0;
                int lastIndex = -1;
                for (int i = 0; i < PointerEvents.Length; i++)
                {
                    if (PointerEvents[i] == null)
                    {
                        continue;
                    }

                    // Inactive entries get 0 for every index and use up no number, so the active
                    // ones stay consecutive. Example with DefaultIndex 10 and entries A active, B
                    // inactive, C active: A gets 10, B gets all zeros, and C gets 11 with left 10.
                    if (PointerEvents[i].ActiveSelf == false)
                    {
                        PointerEvents[i].SelectIndex = 0;
                        PointerEvents[i].SelectLeftIndex = 0;
                        PointerEvents[i].SelectRightIndex = 0;
                        PointerEvents[i].SelectUpIndex = 0;
                        PointerEvents[i].SelectDownIndex = 0;
                    }
                    else
                    {
                        PointerEvents[i].SelectIndex = DefaultIndex + index;
                        Log.Info(LogTags.UI_SelectEvent, "선택 가능한 이벤트의 인덱스를 설정합니다. {0}, {1}", PointerEvents[i].GetHierarchyName(), PointerEvents[i].SelectIndex);

                        if (index > 0)
                        {
                            PointerEvents[i].SelectLeftIndex = DefaultIndex + index - 1;
                        }

                        if (index < PointerEvents.Length - 1)
                        {
                            PointerEvents[i].SelectRightIndex = DefaultIndex + index + 1;
                        }

                        PointerEvents[i].SelectUpIndex = 0;
                        PointerEvents[i].SelectDownIndex = 0;

                        lastIndex = i;
                        index++;
                    }
                }

                // index > 0 guarantees that lastIndex points at a real entry. With three active
                // entries numbered from 10, the first gets left 12 and the last gets right 10.
                if (IsCycling && index > 0)
                {
                    for (int i = 0; i < PointerEvents.Length; i++)
                    {
                        if (PointerEvents[i] != null && PointerEvents[i].ActiveSelf)
                        {
                            PointerEvents[i].SelectLeftIndex = DefaultIndex + (index - 1);

                            PointerEvents[lastIndex].SelectRightIndex = DefaultIndex;
                            break;
                        }
                    }
                }
            }
        }

        [Conditional("UNITY_EDITOR")]
        void IndexVertical()
        {
            // Same walk as IndexHorizontal, with the neighbours on the up/down axis and left/right
            // cleared.
            if (PointerEvents != null)
            {
                int index = 0;
                int lastIndex = -1;
                for (int i = 0; i < PointerEvents.Length; i++)
                {
                    if (PointerEvents[i] == null)
                    {
                        continue;
                    }

                    if (PointerEvents[i].ActiveSelf == false)
                    {
                        PointerEvents[i].SelectIndex = 0;
                        PointerEvents[i].SelectLeftIndex = 0;
                        PointerEvents[i].SelectRightIndex = 0;
                        PointerEvents[i].SelectUpIndex = 0;
                        PointerEvents[i].SelectDownIndex = 0;
                    }
                    else
                    {
                        PointerEvents[i].SelectIndex = DefaultIndex + index;
                        Log.Info(LogTags.UI_SelectEvent, "선택 가능한 이벤트의 인덱스를 설정합니다. {0}, {1}", PointerEvents[i].GetHierarchyName(), PointerEvents[i].SelectIndex);

                        if (index > 0)
                        {
                            PointerEvents[i].SelectUpIndex = DefaultIndex + index - 1;
                        }

                        if (index < PointerEvents.Length - 1)
                        {
                            PointerEvents[i].SelectDownIndex = DefaultIndex + index + 1;
                        }

                        PointerEvents[i].SelectLeftIndex = 0;
                        PointerEvents[i].SelectRightIndex = 0;

                        lastIndex = i;
                        index++;
                    }
                }

                // Wraps vertically the same way: the first active entry's up points at the last
                // number, and the last entry's down points at DefaultIndex.
                if (IsCycling && index > 0)
                {
                    for (int i = 0; i < PointerEvents.Length; i++)
                    {
                        if (PointerEvents[i] != null && PointerEvents[i].ActiveSelf)
                        {
                            PointerEvents[i].SelectUpIndex = DefaultIndex + (index - 1);

                            PointerEvents[lastIndex].SelectDownIndex = DefaultIndex;
                            break;
                        }
                    }
                }
            }
        }

        public void SetupIndex()
        {
            if (IsHorizontal)
            {
            }
            else
            {
            }
        }
    }
}
