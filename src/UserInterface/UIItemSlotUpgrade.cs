/*
 * Row of enchant stars for an item slot. The first Show spawns five pooled star icons under
 * Layout, numbered 1 to 5, and later Shows reconfigure the same icons. A star count of zero
 * despawns them all and empties the list, so the next Show spawns a new set.
 */
using Lean.Pool;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIItemSlotUpgrade : XBehaviour
    {
        [TitleGroup("# Reference")]
        public RectTransform Layout;

        public override void AutoGetComponents()
        {
            Layout = TSComponentEx.FindComponent<RectTransform>(this, "Layout");
        }

        public void Refresh(int starCount)
        {
            if (starCount == 0)
            {
                Hide();
                return;
            }

            Show(starCount);
        }

        public void Hide()
        {
            if (DataValidator.IsValid(_starIcons))
            {
                for (int i = 0; i < _starIcons.Count; i++)
                {
                    _starIcons[i].Despawn();
                }

                _starIcons.Clear();
            }
        }

        public void Show(int starCount)
        {
            if (_starIcons.Count == 0)
            {
                const int STAR_COUNT_MAX = 5;

                for (int i = 1; i <= STAR_COUNT_MAX; i++)
                {
                    UIItemStarIcon starIcon = ResourcesManager.SpawnItemStarIcon(Layout);
                    if (starIcon != null)
                    {
                        starIcon.Setup(i, starCount);
                        _starIcons.Add(starIcon);
                    }
                }
            }
            else
            {
                for (int i = 0; i < _starIcons.Count; i++)
                {
                    // Star positions are 1-based, so list slot i gets index i + 1, matching the
                    // spawn loop.
                    _starIcons[i].Setup(i + 1, starCount);
                }
            }
        }

        private List<UIItemStarIcon> _starIcons = new List<UIItemStarIcon>();
    }
}
