/*
 * Builds sound resource names by joining a fixed prefix to a lowercased enum or string name, for
 * item drops, skills and general sounds. All the methods share one static StringBuilder, which
 * each call clears before building and which returns a new string.
 */
using System.Text;
using ObmeRix;

namespace BeldeRen
{
    public static class SoundEx
    {
        private static StringBuilder _stringBuilder = new StringBuilder();

        public static string GetItemSoundName(this ItemSubCategories key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("sound_item_drop_");
            // One- and two-handed weapons share the "sword" sound, and both axe types share the
            // "axe" sound. For example, TwoHandedAxe gives "sound_item_drop_axe".
            if (key == ItemSubCategories.OneHandedWeapon)
            {
                _stringBuilder.Append("sword");
            }
            else if (key == ItemSubCategories.TwoHandedWeapon)
            {
                _stringBuilder.Append("sword");
            }
            else if (key == ItemSubCategories.OneHandedAxe)
            {
                _stringBuilder.Append("axe");
            }
            else if (key == ItemSubCategories.TwoHandedAxe)
            {
                _stringBuilder.Append("axe");
            }
            else
            {
                // Any other subcategory uses its enum name in lower case, after the same drop
                // prefix.
                _stringBuilder.Append(key.ToString().ToLower());
            }

            return _stringBuilder.ToString();
        }

        public static string GetItemSoundName(this ConsumableTypes key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("sound_item_drop_");
            _stringBuilder.Append(key.ToString().ToLower());
            return _stringBuilder.ToString();
        }

        public static string GetSkillSoundName(this SkillNames key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("sound_character_skill_");
            // The skill enum name is lowercased after the skill prefix, so each skill maps to a
            // sound by its name.
            _stringBuilder.Append(key.ToString().ToLower());
            return _stringBuilder.ToString();
        }

        public static string GetSoundName(this string key)
        {
            _stringBuilder.Clear();
            _stringBuilder.Append("sound_");
            // The string is lowercased after "sound_", so keys that differ only in case map to the
            // same sound name.
            _stringBuilder.Append(key.ToString().ToLower());
            return _stringBuilder.ToString();
        }
    }
}
