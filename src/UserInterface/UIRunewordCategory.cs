/*
 * One runeword category filter with a checkbox. A click tells the category group to refresh for
 * this Type. Refresh resizes the filter and rewrites its label with the current and max counts,
 * and Activate/Deactivate swap the checkbox between checked and empty sprites.
 */
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UIRunewordCategory : UIFilter
    {
        public override void AutoNaming()
        {
            name = string.Format("Runeword Category ({0})", Type.ToString());
        }

        public override void OnPointerClickLeft()
        {
            base.OnPointerClickLeft();

            CategoryGroup.Refresh(Type);
        }

        public override void Refresh()
        {
            base.Refresh();

            RefreshSize();
            SetCategoryText();
        }

        public override void Activate()
        {
            base.Activate();

            // The checked sprite comes from a multi-sprite texture and only its first sprite is
            // used; if nothing loads, the icon is left unchanged.
            var sprites = ResourcesManager.LoadSpriteInTexture("ui_quest_tracker_check_box_check");
            if (sprites.IsValid())
            {
                CheckIcon.Image.sprite = sprites[0];
            }
        }

        public override void Deactivate()
        {
            base.Deactivate();

            var deactiveSprite = ResourcesManager.LoadSprite("ui_quest_tracker_check_box_null");
            if (deactiveSprite != null)
            {
                CheckIcon.Image.sprite = deactiveSprite;
            }
        }

        private void SetCategoryText()
        {
            string categoryString = StringGetter.GetString(Type);
            // The label is the localized category name followed by the counts, e.g. a category
            // string "Sword" with CurrentCount 3 and MaxCount 10 gives "Sword (3/10)".
            NameText.SetText(string.Format(categoryString + " ({0}/{1})", CurrentCount, MaxCount));
        }
    }
}
