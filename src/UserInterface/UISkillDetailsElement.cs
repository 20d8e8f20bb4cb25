/*
 * Base for the parts of a skill details panel: the setters store the skill, its current level and
 * its UI state, which subclasses read in Refresh, so they need to be set before Refresh is called.
 */
using ObmeRix.Data;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public abstract class UISkillDetailsElement : XBehaviour
    {
        protected SkillData _skillData;
        protected int _skillLevel;
        protected UISkillState _state;

        public abstract void Clear();
        public abstract void Refresh();

        public void SetSkillData(SkillData skillData)
        {
            _skillData = skillData;
        }

        public void SetCurrentSkillLevel(int level)
        {
            _skillLevel = level;
        }

        public void SetSkillState(UISkillState state)
        {
            _state = state;
        }
    }
}
