// Stand-in for UnityEngine.UI.LayoutRebuilder (Unity UI package): runs the layout of a UI subtree.
// Sizes are calculated bottom-up (children before parents) and then set top-down (the groups place
// their children), first horizontally, then vertically.
// MarkLayoutForRebuild queues the layout root (the top of a chain of enabled layout groups) and the
// queue is rebuilt at the end of the frame, where Unity rebuilds before drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class LayoutRebuilder
    {
        private static readonly List<RectTransform> s_PendingRoots = new List<RectTransform>();

        private readonly RectTransform m_ToRebuild;

        private LayoutRebuilder(RectTransform controller)
        {
            m_ToRebuild = controller;
        }

        /// <summary>
        /// Lays out the subtree of layoutRoot now.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null)
            {
                return;
            }

            new LayoutRebuilder(layoutRoot).Rebuild();
        }

        private void Rebuild()
        {
            PerformLayoutCalculation(m_ToRebuild, e => ((ILayoutElement)e).CalculateLayoutInputHorizontal());
            PerformLayoutControl(m_ToRebuild, e => ((ILayoutController)e).SetLayoutHorizontal());
            PerformLayoutCalculation(m_ToRebuild, e => ((ILayoutElement)e).CalculateLayoutInputVertical());
            PerformLayoutControl(m_ToRebuild, e => ((ILayoutController)e).SetLayoutVertical());
        }

        private static List<Component> GetEnabled<T>(RectTransform rect) where T : class
        {
            var result = new List<Component>();
            Component[] components = rect.GetComponents<Component>();
            for (int i = 0; i < components.Length; i++)
            {
                if (!(components[i] is T))
                {
                    continue;
                }

                var behaviour = components[i] as Behaviour;
                if (behaviour != null && !behaviour.isActiveAndEnabled)
                {
                    continue;
                }

                result.Add(components[i]);
            }

            return result;
        }

        /// <summary>
        /// Top-down: this rect's controllers, then the children. A subtree without controllers is
        /// skipped.
        /// </summary>
        private static void PerformLayoutControl(RectTransform rect, Action<Component> action)
        {
            if (rect == null)
            {
                return;
            }

            List<Component> components = GetEnabled<ILayoutController>(rect);
            if (components.Count == 0)
            {
                return;
            }

            for (int i = 0; i < components.Count; i++)
            {
                action(components[i]);
            }

            for (int i = 0; i < rect.childCount; i++)
            {
                PerformLayoutControl(rect.GetChild(i) as RectTransform, action);
            }
        }

        /// <summary>
        /// Bottom-up: children first, then this rect's layout elements; a subtree with neither
        /// elements nor a group here is skipped.
        /// </summary>
        private static void PerformLayoutCalculation(RectTransform rect, Action<Component> action)
        {
            if (rect == null)
            {
                return;
            }

            List<Component> components = GetEnabled<ILayoutElement>(rect);
            if (components.Count == 0 && GetEnabled<ILayoutGroup>(rect).Count == 0)
            {
                return;
            }

            for (int i = 0; i < rect.childCount; i++)
            {
                PerformLayoutCalculation(rect.GetChild(i) as RectTransform, action);
            }

            for (int i = 0; i < components.Count; i++)
            {
                action(components[i]);
            }
        }

        /// <summary>
        /// Queues the root of rect's layout: climbs while the parent has an enabled layout group.
        /// Nothing is queued when that root has no enabled layout controller.
        /// </summary>
        public static void MarkLayoutForRebuild(RectTransform rect)
        {
            if (rect == null)
            {
                return;
            }

            RectTransform layoutRoot = rect;
            var parent = layoutRoot.parent as RectTransform;
            while (parent != null)
            {
                if (GetEnabled<ILayoutGroup>(parent).Count == 0)
                {
                    break;
                }

                layoutRoot = parent;
                parent = parent.parent as RectTransform;
            }

            if (layoutRoot == rect && GetEnabled<ILayoutController>(layoutRoot).Count == 0)
            {
                return;
            }

            // Unhook first so the handler is on the event once (it may also have been cleared).
            Engine.FrameEnded -= RebuildPending;
            Engine.FrameEnded += RebuildPending;

            if (!s_PendingRoots.Contains(layoutRoot))
            {
                s_PendingRoots.Add(layoutRoot);
            }
        }

        /// <summary>
        /// Rebuilds the queued roots that still exist and are active.
        /// </summary>
        private static void RebuildPending()
        {
            if (s_PendingRoots.Count == 0)
            {
                return;
            }

            var roots = new List<RectTransform>(s_PendingRoots);
            s_PendingRoots.Clear();
            for (int i = 0; i < roots.Count; i++)
            {
                if (roots[i] == null || !roots[i].gameObject.activeInHierarchy)
                {
                    continue;
                }

                new LayoutRebuilder(roots[i]).Rebuild();
            }
        }
    }
}
