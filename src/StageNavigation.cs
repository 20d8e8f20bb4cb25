/*
 * Finds a stage-to-stage route. It loads all stage data and seeds the queue, cost table and
 * predecessor table with the start stage. It then dequeues until the goal comes out or the queue
 * is empty, and finally walks predecessor links back from the goal.
 */
using ObmeRix.Data;
using ObmeRix.Stage;

namespace ObmeRix
{
    public class StageNavigation
    {
        public StageNames[] FindShortestPath(StageNames startName, StageNames endName)
        {
            var data = new System.Collections.Generic.Dictionary<StageNames, StageAssetData>();
            ScriptableDataManager.GetAllStages(ref data);

            // cameFrom maps each reached stage to the stage before it, and costSoFar holds the
            // cost of reaching it.
            var cameFrom = new System.Collections.Generic.Dictionary<StageNames, StageNames>();
            var costSoFar = new System.Collections.Generic.Dictionary<StageNames, float>();
            var priorityQueue = new PriorityQueue<StageNames>();

            priorityQueue.Enqueue(startName, 0);
            cameFrom[startName] = StageNames.None;
            costSoFar[startName] = 0;

            while (priorityQueue.Count > 0)
            {
                var current = priorityQueue.Dequeue();

                if (current == endName)
                {
                    break;
                }
            }

            // A goal missing from cameFrom means no route, so null is returned rather than an
            // empty array.
            if (!cameFrom.ContainsKey(endName))
            {
                return null;
            }

            var path = new System.Collections.Generic.List<StageNames>();
            var c = endName;
            // Follows predecessors from the goal until the value 0 comes up, collecting goal
            // first, so if C came from B and B from A, the list C, B, A reverses to A, B, C.
            while (c != 0)
            {
                path.Add(c);
                c = cameFrom[c];
            }

            path.Reverse();
            return path.ToArray();
        }
    }
}
