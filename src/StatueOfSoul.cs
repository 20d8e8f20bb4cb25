using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
namespace ObmeRix
{
    public class StatueOfSoul : MapObject
    {
        public Transform SpawnPoint;        /// <summary> 아이템 드랍 위치 </summary>

        public override void AutoGetComponents()
        {
            SpawnPoint = this.FindTransform("SpawnPoint");
        }

        public override void AutoSetting()
        {
            // Sets the object to the InteractionObject layer in AutoSetting.
            Layer = TSLayers.InteractionObject;
        }

        public override void Operate()
        {
            base.Operate();
            ResourcesManager.SpawnQuestNotice(JsonDataManager.FindStringClone("Notice_StatueOfSoul"));
        }
    }
}
