/*
 * Records, per talker name, which dialogue orders the player has completed. OnLoadGameData
 * replaces a null table after a save is read, IsCompleted reads the table, and Complete adds to
 * it.
 */
using System;
using System.Collections.Generic;

using BeldeRen;

namespace ObmeRix.Data
{
    /// <summary>
    /// Which dialogues the player has finished: the orders completed for each talker, keyed by
    /// the talker's name string.
    /// </summary>
    [Serializable]
    public class VDialogue
    {
        public Dictionary<string, List<int>> CompletedOrders = new Dictionary<string, List<int>>();

        public void OnLoadGameData()
        {
            if (CompletedOrders == null)
            {
                CompletedOrders = new Dictionary<string, List<int>>();
            }
        }

        public bool IsCompleted(string talkerName, int order)
        {
            // A talker with no entry has completed nothing, so every order is false.
            if (CompletedOrders.TryGetValue(talkerName, out List<int> orders))
            {
                return orders.Contains(order);
            }

            return false;
        }

        /// <summary>
        /// Records each order once.
        /// </summary>
        public void Complete(string talkerName, int order)
        {
            // A talker's list is created on its first completion only.
            if (!CompletedOrders.TryGetValue(talkerName, out List<int> orders))
            {
                orders = new List<int>();
                CompletedOrders.Add(talkerName, orders);
            }

            // A repeated completion changes nothing and writes no log.
            if (!orders.Contains(order))
            {
                orders.Add(order);
                Log.Info(LogTags.NPC, "[GameData] 대화({0}, {1})를 완료합니다.", talkerName, order);
            }
        }
    }
}
