/*
 * When operated, opens the storage popup for NPCName and locks the object; the popup's despawn
 * callback unlocks it whatever the popup's result.
 */
using ObmeRix.UserInterface;
using UnityEngine;
namespace ObmeRix
{
    public class StorageBox : MapObject
    {
        public NPCNames NPCName; 	/// <summary> 보관함 NPC 이름 </summary>

        protected override void OnOperate()
        {
            base.OnOperate();
            SpawnStoragePopup();
            Lock();
        }

        private void SpawnStoragePopup()
        {
            UIManager.Instance.PopupManager.CallNPCSpawnPopup(UIPopupNames.Storage, NPCName, OnDespawnNPCPopup);
        }

        private void OnDespawnNPCPopup(bool result)
        {
            Unlock();
        }
    }
}
