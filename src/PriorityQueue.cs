/*
 * Minimal min-priority queue over an unsorted list, where Enqueue just appends and Dequeue scans
 * every entry for the lowest priority.
 */
using System.Collections.Generic;

namespace ObmeRix
{
    public class PriorityQueue<T>
    {
        private List<(T item, float priority)> elements = new();

        public int Count => elements.Count;

        public void Enqueue(T item, float priority)
        {
            elements.Add((item, priority));
        }

        public T Dequeue()
        {
            // Strict less-than keeps the earliest-added entry on ties, so priorities 2, 1, 1 yield
            // the item at index 1, and with no entries reading elements[0] throws.
            int bestIndex = 0;
            for (int i = 0; i < elements.Count; i++)
            {
                if (elements[i].priority < elements[bestIndex].priority)
                {
                    bestIndex = i;
                }
            }

            T bestItem = elements[bestIndex].item;
            elements.RemoveAt(bestIndex);

            return bestItem;
        }
    }
}
