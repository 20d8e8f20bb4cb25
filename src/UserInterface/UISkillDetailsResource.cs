/*
 * Shows a skill's resource cost line, formatting the value into a localized string chosen by the
 * player's character. A value of zero or less hides this object instead, and nothing happens when
 * no text component was found.
 */
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UISkillDetailsResource : XBehaviour
    {
        public UILocalizedText ResourceText;

        public override void AutoGetComponents()
        {
            ResourceText = GetComponentInChildren<UILocalizedText>();
        }

        public void SetText(float resourceValue)
        {
            if (ResourceText != null)
            {
                if (resourceValue > 0f)
                {
                    string resourceString = StringGetter.GetSkillResourceString(GetResourceType());
                    // The value is passed as the single argument of the localized format string.
                    ResourceText.SetText(string.Format(resourceString, resourceValue));
                    SetActive(true);
                }
                else
                {
                    SetActive(false);
                }
            }
        }

        /// <summary>
        /// Only MagicSwordman and Berserker map to a resource; any other character, or no player at
        /// all, gives None.
        /// </summary>
        private VitalResourceTypes GetResourceType()
        {
            PlayerCharacter playerCharacter = Singleton<CharacterManager>.Instance.Player;
            if (playerCharacter != null)
            {
                switch (playerCharacter.Name)
                {
                    case CharacterNames.MagicSwordman:
                        return VitalResourceTypes.Mana;

                    case CharacterNames.Berserker:
                        return VitalResourceTypes.Berserk;
                }
            }

            return VitalResourceTypes.None;
        }
    }
}
