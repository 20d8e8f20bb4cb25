/*
 * Keeps one spawned buff icon per buff name under this object. Whenever the set changes, it tells
 * the linked food HUD how many rows of icons there are so that HUD can reposition itself. Add and
 * Remove both update the dictionary and then call RefreshFoodGroup.
 */
using System.Collections.Generic;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class HUDBuffGroup : XBehaviour
    {
        public HUDFood HUDFoodGrup;

        public Vector3 DetailsOffset;

        /// <summary>
        /// Keyed by buff name, so a second Add for the same name returns null instead of spawning a
        /// duplicate icon.
        /// </summary>
        private Dictionary<BuffNames, UCBuffItem> _buffItems = new Dictionary<BuffNames, UCBuffItem>();

        public UCBuffItem Add(BuffNames buffName, int stack, int maxStack)
        {
            if (!_buffItems.ContainsKey(buffName))
            {
                UCBuffItem buffItem = ResourcesManager.SpawnUCBuffItem(transform, buffName, stack, maxStack);
                if (buffItem != null)
                {
                    buffItem.DetailsOffset = DetailsOffset;
                    _buffItems.Add(buffName, buffItem);

                    RefreshFoodGroup();
                    return buffItem;
                }
            }
            return null;
        }

        public void Remove(BuffNames buffName)
        {
            if (_buffItems.ContainsKey(buffName))
            {
                _buffItems[buffName].Despawn();
                _buffItems.Remove(buffName);

                RefreshFoodGroup();
            }
        }

        private void RefreshFoodGroup()
        {
            if (HUDFoodGrup != null)
            {
                int maxLine;
                if (_buffItems.Count == 0)
                {
                    maxLine = 0;
                }
                else
                {
                    // With this formula a row holds up to six icons before the count moves on: 6
                    // icons give 6/7+1 = 1 row, 7 give 2 rows, and 14 give 3 rows.
                    maxLine = _buffItems.Count / 7 + 1;
                }

                HUDFoodGrup.SetPositionYByColumn(maxLine);
            }
        }

    }
}
