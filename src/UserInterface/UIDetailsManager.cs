using System.Collections.Generic;
using BeldeRen;
using ObmeRix.Resource;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Spawns the details panels. The panels opened from the UI (inventory, skills, shops ...) are
    /// kept until they go back to the pool, so Clear can close them all when the popups close.
    /// The in-game panels over world objects belong to those objects and are not kept.
    /// </summary>
    public class UIDetailsManager : XBehaviour
    {
        private readonly List<UIDetails> _details = new List<UIDetails>();

        /// <summary>
        /// Null when the scene is changing or the prefab cannot be spawned.
        /// </summary>
        public UIDetails SpawnDetails(UIDetailsNames detailsName, Transform parent = null)
        {
            UIDetails details = ResourcesManager.SpawnDetails(detailsName, parent);
            if (details != null && !_details.Contains(details))
            {
                _details.Add(details);
            }
            return details;
        }

        public UIDetails SpawnIngameDetails(UIDetailsNames detailsName, Transform toFollow)
        {
            return ResourcesManager.SpawnIngameDetails(detailsName, toFollow);
        }

        public void Remove(UIDetails details)
        {
            _details.Remove(details);
        }

        /// <summary>
        /// Closes every UI panel still open.
        /// </summary>
        public void Clear()
        {
            UIDetails[] details = _details.ToArray();
            _details.Clear();
            for (int i = 0; i < details.Length; i++)
            {
                if (details[i] != null && details[i].gameObject.activeSelf)
                {
                    details[i].CloseWithFailure();
                }
            }
        }
    }
}
