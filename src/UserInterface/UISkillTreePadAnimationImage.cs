/*
 * Adds active, passive and selected-passive sprite arrays to the base animation image.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UISkillTreePadAnimationImage : TSUIAnimationImage
    {
        public Sprite[] ActiveSprites;
        public Sprite[] PassiveSprites;
        public Sprite[] SelectPassiveSprites;
    }
}
