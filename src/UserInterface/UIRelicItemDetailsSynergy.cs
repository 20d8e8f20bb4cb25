/*
 * One synergy icon slot in the relic details panel; Refresh sets the slot's Image to the sprite
 * named for the given synergy. Showing and hiding the slot is handled by
 * UIRelicItemDetails.SetSynergy.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine.UI;
using Sirenix.OdinInspector;

namespace ObmeRix.UserInterface
{
    public class UIRelicItemDetailsSynergy : XBehaviour
    {
        [Title("Assign")]
        public Image SynergyIcon;

        public override void AutoGetComponents()
        {
            SynergyIcon = GetComponent<Image>();
        }

        public void Refresh(RelicSynergyNames name)
        {
            RelicSynergyNames synergyName = name;
            SetSynergyIcon(synergyName);
        }

        private void SetSynergyIcon(RelicSynergyNames name)
        {
            SynergyIcon.SetSprite(name.GetSpriteName(), false);
        }
    }
}
