/*
 * Tracks the drop objects currently in the game in a single list. Register and Unregister ignore
 * null and skip any object already present or already absent, and only a real change is logged.
 * Clear empties the list in one step and does not touch the objects themselves.
 */
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 드랍 오브젝트를 관리합니다.
    /// </summary>
    public class DropObjectManager : Singleton<DropObjectManager>
    {
        /// <summary>
        /// Each entry appears once and Contains is a linear search, so each check costs time in
        /// proportion to the number registered.
        /// </summary>
        private readonly List<DropObject> _dropObjects = new List<DropObject>();

        public bool Contains(DropObject dropObject)
        {
            return dropObject != null && _dropObjects.Contains(dropObject);
        }

        public void Register(DropObject dropObject)
        {
            // Registering the same object a second time is a no-op and writes no log.
            if (dropObject != null && !_dropObjects.Contains(dropObject))
            {
                _dropObjects.Add(dropObject);

                Log.Info(LogTags.DropObject, "[Manager] {0} 인게임 드랍 오브젝트를 등록합니다.",
                    dropObject.GetHierarchyName());
            }
        }

        public void Unregister(DropObject dropObject)
        {
            if (dropObject != null && _dropObjects.Contains(dropObject))
            {
                _dropObjects.Remove(dropObject);

                Log.Info(LogTags.DropObject, "[Manager] {0} 인게임 드랍 오브젝트를 등록해제합니다.",
                    dropObject.GetHierarchyName());
            }
        }

        /// <summary>
        /// 모든 드랍 오브젝트를 삭제합니다.
        /// </summary>
        public void Clear()
        {
            _dropObjects.Clear();

            Log.Info(LogTags.DropObject, "[Manager] 모든 인게임 드랍 오브젝트를 삭제/해제합니다.");
        }
    }
}
