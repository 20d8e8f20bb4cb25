/*
 * One stat row in the inventory status panel, showing a localized stat name and the player's
 * current value for that stat. Setup writes both texts once. After RegisterStatEvent, each player
 * refresh of the matching stat rewrites the value. The value is computed by stat kind, passed
 * through the stat's decimal removal and shown minus the stat's default value.
 */
using Sirenix.Utilities;
using ObmeRix.Data;
using TMPro;
using BeldeRen;
using UnityEngine.Events;

namespace ObmeRix.UserInterface
{
    public class UIInventoryStatusBaseStat : TSUIPointerEvent
    {
        public StatNames Name;
        public string NameString;
        public TextMeshProUGUI NameText;
        public TextMeshProUGUI ValueText;
        public bool IgnoreRefreshName;

        private PlayerCharacter PlayerCharacter
        {
            get
            {
                return Singleton<CharacterManager>.Instance.Player;
            }
        }

        public override void AutoGetComponents()
        {
            NameText = TSComponentEx.FindComponent<TextMeshProUGUI>(this, "Name Text");
            ValueText = TSComponentEx.FindComponent<TextMeshProUGUI>(this, "Value Text");
        }

        public override void AutoSetting()
        {
            // Setup later replaces this label with the text from GetStatusString.
            NameText.SetText(StringGetter.GetString(Name));
        }

        private void OnValidate()
        {
            // Editor hook that lets a stat name typed as text set the Name enum; blank or
            // whitespace text leaves Name unchanged.
            if (NameString.IsNullOrWhitespace() == false)
            {
                Name = NameString.ConvertTo<StatNames>();
            }
        }

        public void RegisterStatEvent()
        {
            if (PlayerCharacter != null)
            {
                // A new delegate over the same method and instance is equal to the registered one
                // under delegate equality, so UnregisterStatEvent can pass a fresh wrapper.
                PlayerCharacter.Stat.RegisterRefreshEvent(new UnityAction<StatNames, float>(OnRefreshStat));
            }
        }

        public void UnregisterStatEvent()
        {
            if (PlayerCharacter != null)
            {
                PlayerCharacter.Stat.UnregisterRefreshEvent(new UnityAction<StatNames, float>(OnRefreshStat));
            }
        }

        private void OnRefreshStat(StatNames statName, float addStatValue)
        {
            // Refreshes arrive for any stat, and each row ignores those that do not match its own
            // Name.
            if (Name == statName)
            {
                RefreshValueText();
            }
        }

        public void Setup()
        {
            RefreshNameText();
            RefreshValueText();
        }

        private void RefreshNameText()
        {
            if (NameText != null)
            {
                NameText.SetText(StringGetter.GetStatusString(Name));
            }
        }

        private void RefreshValueText()
        {
            // Without a value label or a player, the text keeps its previous content.
            if (ValueText == null || PlayerCharacter == null)
            {
                return;
            }

            float value = 0.0f;

            // Attack totals and main attributes use their own calculations, and Armor uses the
            // calculated value. None stays 0, and every other stat reads its plain value.
            switch (Name)
            {
                case StatNames.PhysicalAttack:
                    value = PlayerCharacter.Stat.CalculateTotalPhysicalAttack();
                    break;
                case StatNames.MagicAttack:
                    value = PlayerCharacter.Stat.CalculateTotalMagicAttack();
                    break;
                case StatNames.Armor:
                    value = PlayerCharacter.Stat.FindCalculateValue(Name);
                    break;

                case StatNames.Strength:
                    value = PlayerCharacter.Stat.FindMainAttribute(Name);
                    break;
                case StatNames.Dexterity:
                    value = PlayerCharacter.Stat.FindMainAttribute(Name);
                    break;
                case StatNames.Intelligence:
                    value = PlayerCharacter.Stat.FindMainAttribute(Name);
                    break;
                case StatNames.Vitality:
                    value = PlayerCharacter.Stat.FindMainAttribute(Name);
                    break;
                case StatNames.None:
                    break;
                default:
                    value = PlayerCharacter.Stat.FindValue(Name);
                    break;
            }

            // 소수점 제거
            value = PlayerCharacter.Stat.RemoveDecimalValue(Name, value);

            // 기본 값은 감춘다
            StatData find = JsonDataManager.FindStatDataClone(Name);
            // If no stat data is found, the label is not updated at all.
            if (DataValidator.IsValid(find))
            {
                // Example: Strength 15 with a default of 10 shows 5. A default of 0 or less leaves
                // the value unchanged.
                if (find.DefaultValue > 0)
                {
                    value -= find.DefaultValue;
                }

                ValueText.SetText(ValueStringEx.GetValueString(Name, value));
            }
        }
    }
}
