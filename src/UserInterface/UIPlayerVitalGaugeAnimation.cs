/*
 * Picks the sprite frames an animated gauge image plays for a vital resource type. Life uses the
 * inherited Sprites array, and Barrier, Mana and Berserk each use their own serialized array.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIPlayerVitalGaugeAnimation : TSUIAnimationImage
    {
        public Sprite[] BarrierSprites;
        public Sprite[] ManaSprites;
        public Sprite[] BerserkSprties;

        public Sprite[] GetSprites(VitalResourceTypes vitalResource)
        {
            switch (vitalResource)
            {
                case VitalResourceTypes.Life:
                    return Sprites;
                case VitalResourceTypes.Barrier:
                    return BarrierSprites;
                case VitalResourceTypes.Mana:
                    return ManaSprites;
                case VitalResourceTypes.Berserk:
                    return BerserkSprties;
            }

            // Any other type, such as SkillPoint, gets null.
            return null;
        }
    }
}
