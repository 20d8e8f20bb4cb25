/*
 * Fills the essence slot tiles under this object from the selected character's save data. Setup
 * numbers the slots in child order. Refresh then unassigns every slot and gives each essence
 * position from 0 to 4 to the slot carrying that index.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UICharacterEssenceSlotGroup : XBehaviour
    {
        public UICharacterEssenceSlot[] Slots;
        private VCharacter _characterInfo => GameApp.GetSelectedCharacter();
        public override void AutoGetComponents()
        {
            Slots = GetComponentsInChildren<UICharacterEssenceSlot>();
        }

        /// <summary>
        /// Refresh finds slots through the Index written here, so this must run before Refresh.
        /// </summary>
        public void Setup()
        {
            for (int n = 0; n < Slots.Length; n++)
            {
                Slots[n].Index = n;
            }
        }

        public void Refresh()
        {
            Clear();

            // With no selected character, the slots stay cleared and an error is logged.
            if (_characterInfo == null)
            {
                Log.Error("캐릭터의 세이브 데이터를 찾을 수 없습니다. 정수 목록을 갱신할 수 없습니다.");
                return;
            }

            // Only five positions are filled. If fewer slots exist, GetSlot returns null for the
            // missing ones and they are skipped; extra slots stay unassigned.
            for (int n = 0; n < 5; n++)
            {
                UICharacterEssenceSlot slot = GetSlot(n);
                if (slot != null)
                {
                    slot.Assign(_characterInfo.Essence.FindAt(n));
                }
            }
        }

        /// <summary>
        /// Searches by the Index property, not by array position, and returns the first match or
        /// null.
        /// </summary>
        private UICharacterEssenceSlot GetSlot(int index)
        {
            for (int n = 0; n < Slots.Length; n++)
            {
                if (Slots[n].Index == index)
                {
                    return Slots[n];
                }
            }
            return null;
        }

        private void Clear()
        {
            for (int n = 0; n < Slots.Length; n++)
            {
                Slots[n].Unassign();
            }
        }
    }
}
