/*
 * Keeps the list of live minimap icons and spawns them under the Mask, so the Mask clips them. A
 * name type and integer TID pair identifies each icon, and Add and AddRange skip pairs that are
 * already present. LogicUpdate walks the list, asks UIMinimap to place each icon, uses
 * edge-clamped placement for Arrow icons, and despawns icons whose target Transform is gone. After
 * adds and removals, Player icons are moved to the end of their sibling list.
 */
using System.Collections.Generic;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIMinimapIconController : XBehaviour
    {
        public UIMinimap Minimap;

        public Mask Mask;
        /// <summary>
        /// Every icon spawned here is added to this list. Remove(UIMinimapIcon) drops an icon from
        /// the list without despawning it.
        /// </summary>
        private List<UIMinimapIcon> _minimapIcons = new List<UIMinimapIcon>();

        public override void AutoGetComponents()
        {
            Mask = GetComponentInChildren<Mask>();
            Minimap = GetComponent<UIMinimap>();
        }

        public UIMinimapIcon Add(MinimapObjectNames name, int minimapTID, Transform targetPoint, Vector2 offset)
        {
            UIMinimapIcon minimapIcon = null;

            if (!Contains(name, minimapTID))
            {
                // Spawning under Mask.transform places the icon inside the masked area.
                minimapIcon = ResourcesManager.SpawnPrefab<UIMinimapIcon>("UIMinimapIcon", Mask.transform);
                if (minimapIcon != null)
                {
                    minimapIcon.Setup(Minimap, name, minimapTID, targetPoint);
                    // The offset becomes the icon's starting anchored position.
                    minimapIcon.anchoredPosition3D = offset;
                    _minimapIcons.Add(minimapIcon);

                    Log.Info(LogTags.UI, "미니맵 아이콘을 생성합니다. {0}", name.ToString());
                }
            }

            RefreshSortingLayer();
            // Null when the pair already existed or the spawn failed.
            return minimapIcon;
        }

        public void AddRange(int minimapTID, Transform targetPoint, Vector2 offset, Vector2 sizeDelta)
        {
            if (!Contains(MinimapObjectNames.Range, minimapTID))
            {
                UIMinimapIcon minimapIcon = ResourcesManager.SpawnPrefab<UIMinimapIcon>("UIMinimapIcon", Mask.transform);
                if (minimapIcon != null)
                {
                    minimapIcon.Setup(Minimap, MinimapObjectNames.Range, minimapTID, targetPoint);
                    minimapIcon.anchoredPosition3D = offset;
                    _minimapIcons.Add(minimapIcon);

                    // Applies the size and 0.2 alpha to the new range image, and also to any other
                    // Range icon with this TID.
                    ShowRange(sizeDelta, minimapTID);
                    Log.Info(LogTags.UI, "미니맵 범위를 생성합니다.");
                }
            }

            RefreshSortingLayer();
        }

        public void Remove(MinimapObjectNames name)
        {
            if (_minimapIcons.IsValid())
            {
                // FindAll builds a separate list, so removing items from _minimapIcons inside the
                // loop does not disturb the iteration.
                var removeList = _minimapIcons.FindAll(x => x.Name == name);
                for (int i = 0; i < removeList.Count; i++)
                {
                    // Only active icons are despawned; inactive ones are just dropped from the
                    // list.
                    if (removeList[i].ActiveInHierarchy)
                    {
                        removeList[i].Despawn();
                    }

                    _minimapIcons.Remove(removeList[i]);
                    Log.Info(LogTags.UI, "미니맵 아이콘을 제거합니다. {0}", name.ToString());
                }
            }

            RefreshSortingLayer();
        }

        public void Remove(MinimapObjectNames name, int minimapTID)
        {
            if (_minimapIcons.IsValid())
            {
                for (int i = 0; i < _minimapIcons.Count; i++)
                {
                    if (_minimapIcons[i].Name == name && _minimapIcons[i].TID == minimapTID)
                    {
                        if (_minimapIcons[i].ActiveInHierarchy)
                        {
                            _minimapIcons[i].Despawn();
                        }

                        _minimapIcons.RemoveAt(i);
                        Log.Info(LogTags.UI, "미니맵 아이콘을 제거합니다. {0}", name.ToString());

                        // Returns after the first match, because Add prevents duplicate pairs;
                        // this return also skips RefreshSortingLayer.
                        return;
                    }
                }
            }

            RefreshSortingLayer();
        }

        public void Remove(UIMinimapIcon minimapIcon)
        {
            // Only forgets the icon; despawning it is left to the caller.
            if (_minimapIcons.Contains(minimapIcon))
            {
                _minimapIcons.Remove(minimapIcon);
            }
        }

        public void Clear()
        {
            if (_minimapIcons.IsValid())
            {
                // Iterates backwards so RemoveAt does not shift the indexes still to be visited.
                for (int i = _minimapIcons.Count - 1; i >= 0; i--)
                {
                    _minimapIcons[i].Despawn();
                    _minimapIcons.RemoveAt(i);
                }
            }
        }

        public bool Contains(MinimapObjectNames name, int minimapTID)
        {
            if (_minimapIcons.IsValid())
            {
                for (int i = 0; i < _minimapIcons.Count; i++)
                {
                    if (_minimapIcons[i].Name == name && _minimapIcons[i].TID == minimapTID)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void LogicUpdate()
        {
            if (_minimapIcons.IsValid())
            {
                // Backwards for the same reason as in Clear, since icons can be removed in the
                // middle of the loop.
                for (int i = _minimapIcons.Count - 1; i >= 0; i--)
                {
                    // In Unity a destroyed target compares equal to null, so icons whose objects
                    // were destroyed are cleaned up here.
                    if (_minimapIcons[i].TargetPoint != null)
                    {
                        // Arrow icons are clamped to the minimap edge; other icons follow their
                        // target freely and can move out of view.
                        if (_minimapIcons[i].Name == MinimapObjectNames.Arrow)
                        {
                            Minimap.SetIconFixedPosition(_minimapIcons[i], _minimapIcons[i].TargetPoint);
                        }
                        else
                        {
                            Minimap.SetIconPosition(_minimapIcons[i], _minimapIcons[i].TargetPoint);
                        }
                    }
                    else
                    {
                        _minimapIcons[i].Despawn();
                        _minimapIcons.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary> 미니맵 아이콘의 순서를 변경하는 함수 </summary>
        private void RefreshSortingLayer()
        {
            if (_minimapIcons.IsValid())
            {
                for (int i = 0; i < _minimapIcons.Count; i++)
                {
                    // 플레이어 아이콘이 다른 아이콘보다 순서가 높도록 함
                    if (_minimapIcons[i].Name == MinimapObjectNames.Player)
                    {
                        // SetAsLastSibling makes Unity UI draw the icon after its siblings. With
                        // several Player icons, the last one in the list ends up on top.
                        _minimapIcons[i].transform.SetAsLastSibling();
                    }
                }
            }
        }

        /// <summary> 미니맵 범위를 표시하는 함수 </summary>
        public void ShowRange(Vector2 sizeDelta, int minimapTID)
        {
            if (_minimapIcons.IsValid())
            {
                for (int i = 0; i < _minimapIcons.Count; i++)
                {
                    // Matches by both TID and Range name, so every Range icon that shares this TID
                    // is resized.
                    if (_minimapIcons[i].TID == minimapTID && _minimapIcons[i].Name == MinimapObjectNames.Range)
                    {
                        _minimapIcons[i].RangeImage.SetAlpha(0.2f);
                        _minimapIcons[i].RangeImage.rectTransform.sizeDelta = sizeDelta;
                    }
                }
            }
        }
    }
}
