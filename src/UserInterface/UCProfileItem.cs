/*
 * Fills one stat row of a profile card. Type is set per row in the scene and picks two things: the
 * localized title key, and which profile value is written into the value text.
 * UCProfile.RefreshItems calls Refresh on every row whenever a filled slot is shown.
 */
using ObmeRix.Data.Game;
using TMPro;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UCProfileItem : XBehaviour
    {
        public enum Types
        {
            None,
            LastPlayed,
            TotalPlayed,
            Difficulty,
            MaxItemLevel,
            BossKills,
            SpeedrunHigh,
        }

        /// <summary>
        /// Drives both the title key and the value lookup, so adding an enum member needs a
        /// matching string key and a switch case.
        /// </summary>
        public Types Type;

        public UILocalizedText TitleText;
        public UILocalizedText ValueText;

        public override void AutoGetComponents()
        {
            TitleText = this.FindComponent<UILocalizedText>("Title Text");
            ValueText = this.FindComponent<UILocalizedText>("Value Text");
        }

        public override void AutoNaming()
        {
        }

        public void Refresh(VProfile profileInfo)
        {
            RefreshTitleText();
            RefreshValueText(profileInfo);
        }

        private void RefreshTitleText()
        {
            // The key is built from the enum name, e.g. Types.BossKills gives
            // "Profile_Title_BossKills".
            TitleText.SetStringKey($"Profile_Title_{Type}");
            TitleText.Refresh();
        }

        private void RefreshValueText(VProfile profileInfo)
        {
            // Types.None has no case, so its value text keeps whatever it already held.
            switch (Type)
            {
                case Types.LastPlayed:
                    ValueText.SetText(profileInfo.Statistics.GetLastSaveTimeString());
                    break;

                case Types.TotalPlayed:
                    ValueText.SetText(profileInfo.Statistics.GetTotalPlayTimeString());
                    break;

                case Types.Difficulty:
                    ValueText.SetText(profileInfo.Difficulty.ToString());
                    break;

                case Types.MaxItemLevel:
                    ValueText.SetText(profileInfo.GetItemLevelByMaxDifficulty().ToString());
                    break;

                case Types.BossKills:
                    ValueText.SetText(profileInfo.Statistics.GetBossKillCount().ToString());
                    break;

                case Types.SpeedrunHigh:
                    ValueText.SetText(profileInfo.Statistics.GetSpeedrunClearTimeString());
                    break;
            }
        }
    }
}
