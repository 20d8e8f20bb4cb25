/*
 * Pooled star icon whose sprite depends on its 1-based position and the total star count. It is
 * blank by default and gold up to the count. For counts above five, the first extra positions are
 * red. The pool hooks are empty.
 */
using Lean.Pool;
using Sirenix.OdinInspector;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIItemStarIcon : XBehaviour, IPoolable
    {
        [TitleGroup("Runtime")]
        public int Index;

        [TitleGroup("# Reference")]
        public Image IconImage;

        private const string _defaultColor = "ui_enchant_item_star_blank";
        private const string _goldColor = "ui_enchant_item_star_gold";
        private const string _redColor = "ui_enchant_item_star_red";

        public override void AutoGetComponents()
        {
            IconImage = GetComponentInChildren<Image>();
        }

        public void Setup(int index, int starCount)
        {
            Index = index;
            SetImage(starCount);
        }

        private void SetImage(int starCount)
        {
            DefaultIcon();

            // Example: a count of 7 gives addCount 2, so stars 1 and 2 are red and stars 3 to 5
            // are gold. A count of 3 makes stars 1 to 3 gold and leaves 4 and 5 blank. A count of
            // 0 leaves all stars blank.
            int addCount = starCount - 5;
            if (starCount > 5)
            {
                if (addCount >= Index)
                {
                    IconImage.SetSprite(_redColor, false);
                }
                else
                {
                    IconImage.SetSprite(_goldColor, false);
                }
            }
            else if (Index <= starCount)
            {
                IconImage.SetSprite(_goldColor, false);
            }
        }

        private void DefaultIcon()
        {
            IconImage.SetSprite(_defaultColor, false);
        }

        public void Despawn()
        {
            // Returns the icon through ResourcesManager. UIItemSlotUpgrade clears its list after
            // calling this for every icon.
            ResourcesManager.Despawn(gameObject);
        }

        public void OnDespawn()
        {
        }

        public void OnSpawn()
        {
        }
    }
}
