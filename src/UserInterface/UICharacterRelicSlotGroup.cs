/*
 * Holds the popup's relic slots and fills them from the selected character's relics. Setup must
 * run before any lookup, because slots are matched by the Index it assigns in child order. Refresh
 * clears every slot, then assigns each relic to the slot whose Index equals the relic's SlotIndex.
 * Select marks one slot and remembers its relic name. The synergy frame methods highlight slots
 * whose relic carries a given synergy, or hide those highlights.
 */
using UnityEngine;

using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UICharacterRelicSlotGroup : XBehaviour
    {
        public UICharacterRelicSlot[] Slots;

        public RelicNames SelectedRelicName { get; private set; }

        //  Property
        private Data.VCharacter CharacterInfo => GameApp.GetSelectedCharacter();


        //----------------------------------------------------------------------

        public override void AutoGetComponents()
        {
            Slots = GetComponentsInChildren<UICharacterRelicSlot>();
        }

        public void Setup()
        {
            for (int i = 0; i < Slots.Length; i++)
            {
                Slots[i].Index = i;
            }
        }
        public void SetSelectSlot()
        {
            // Defers Select(0) to the next frame through the coroutine helper instead of selecting
            // at once.
            CoroutineNextFrame(SetupSelect);
        }
        public void Refresh()
        {
            // Clearing first means slots with no matching relic end up empty, and a missing
            // character leaves every slot cleared.
            Clear();

            if (CharacterInfo == null)
            {
                Log.Error("유물과 정수 아이템을 불러올 수 없습니다. 캐릭터 정보를 찾을 수 없습니다.");
                return;
            }

            //  Relic
            var relics = CharacterInfo.Relic.GetMyRelics(RelicNames.None);

            if (relics.IsValid())
            {
                for (int i = 0; i < relics.Length; i++)
                {
                    // A relic whose SlotIndex matches no slot's Index is skipped.
                    var slot = GetSlot(relics[i].SlotIndex);

                    if (slot != null)
                    {
                        slot.Assign(relics[i]);
                    }
                }
            }
        }
		
		private UICharacterRelicSlot GetSlot(int index)
        {
            for (int i = 0; i < Slots.Length; i++)
            {
                // Linear search by the assigned Index rather than by array position; returns null
                // when nothing matches.
                if (Slots[i].Index == index)
                {
                    return Slots[i];
                }
            }

            return null;
        }
        private void Clear()
        {
            for (int i = 0; i < Slots.Length; i++)
            {
                Slots[i].Unassign();
                Slots[i].SelectFrame.SetAlpha(0f);
                Slots[i].HideActivatingSynergy();
            }
        }
        public void SetupSelect()
        {
            Select(0);
        }

        public void ShowIncludeSynergyRelicFrame(RelicSynergyNames[] synergyNames)
        {
            for (int i = 0; i < synergyNames.Length; i++)
            {
                ShowIncludeSynergyRelicFrame(synergyNames[i]);
            }
        }
        public void ShowIncludeSynergyRelicFrame(RelicSynergyNames synergyName)
        {
            for (int i = 0; i < Slots.Length; i++)
            {
                // Empty slots are skipped, because they have no RelicInfo to look up.
                if (Slots[i].CheckAssignRelic() == false) continue;
                
                var data = Data.JsonDataManager.FindRelicDataClone(Slots[i].RelicInfo.Name);

                if (data.IsValid() && data.ContainsSynergy(synergyName))
                {
                    Slots[i].ShowActivatingSynergy();
                }
            }
        }
        public void HideSynergyRelicFrame()
        {
            for (int i = 0; i < Slots.Length; i++)
            {
                Slots[i].HideActivatingSynergy();
            }
        }
        public void Select(int index)
        {
            // Every slot is deselected first; if the index matches no slot or only an empty one,
            // nothing stays selected and SelectedRelicName keeps its previous value.
            for (int i = 0; i < Slots.Length; i++)
            {
                Slots[i].Deselect();
            }

            var slot = GetSlot(index);

            if (slot != null && slot.CheckAssignRelic())
            {
                slot.Select();
                SelectedRelicName = slot.RelicInfo.Name;
            }
        }
    }
}
