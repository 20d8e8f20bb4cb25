/*
 * A pickup that becomes usable when its boss spawner reports the boss's death; it then plays a
 * scripted sequence that gives the player the sword item. If the inventory already holds the item
 * at initialization, or when the UseSwordOfLight timeline completes, ForceOperated puts the object
 * into its final locked, operated state with its effects hidden. The pickup path blocks character
 * input and may push the player toward DestinationPoint with a force-velocity asset. It then
 * triggers the player animation and the timeline, restores input and shows the item message. Both
 * paths add the item only if it is missing, then save the game.
 */
using System.Collections;
using ObmeRix.Data;
using ObmeRix.Setting;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
namespace ObmeRix
{
    public class SwordOfLu : MapObject
    {
        public BossCharacterSpawner Spawner;                        /// <summary> 소환자 (소환 보스 사망 시점을 체크해야 해서 사용됨) </summary>
        public Transform InteractionPoint;                  /// <summary> 캐릭터 상호작용 위치 (캐릭터가 이동하여 검을 집음) </summary>
        public Transform DestinationPoint;                  /// <summary> 밀림 목적지 </summary>
        public GameObject EffectGroup;              /// <summary> 이펙트 그룹 </summary>
        public FVNames MoveToDestinationFV;                         /// <summary> Enum FVNames </summary>
        public string MoveToDestinationFVString;              /// <summary> 밀림 이름(ScriptableForceVelocityAsset 애셋) </summary>
        private const string PLAYER_ANIMATOR_PARAMETER_NAME = "GetSwordOfLu";                   /// <summary> 루의검을 집는 애니메이션 매개변수 이름 </summary>

        public override void AutoGetComponents()
        {
            EffectGroup = this.FindGameObject("#Effect");
        }

        /// <summary>
        /// AutoSetting writes the enum's name into the string field, and OnValidate converts the
        /// string back into the enum; None is never written to the string.
        /// </summary>
        public override void AutoSetting()
        {
            if (MoveToDestinationFV != FVNames.None)
            {
                MoveToDestinationFVString = MoveToDestinationFV.ToString();
            }
        }

        protected override void OnValidate()
        {
            base.OnValidate();

            TSEnumEx.ConvertTo(ref MoveToDestinationFV, MoveToDestinationFVString);
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent<TimeLineNames>.Register(GlobalEventType.TIMELINE_COMPLETED, OnCompleteTimeline);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<TimeLineNames>.Unregister(GlobalEventType.TIMELINE_COMPLETED, OnCompleteTimeline);
        }

        private void OnCompleteTimeline(TimeLineNames timeLineName)
        {
            if (timeLineName == TimeLineNames.UseSwordOfLight)
            {
                ForceOperated();
            }
        }

        public override void Initialization()
        {
            base.Initialization();

            // When the sword is already owned, the boss wait is skipped entirely and no death
            // callback is registered.
            if (ProfileInfo.Inventory.Contains(ItemNames.SwordOfLu))
            {
                ForceOperated();
                return;
            }
            if (Spawner != null)
            {
                Spawner.RegisterDeathCallback(OnBossDeath);
            }
        }

        private void OnBossDeath()
        {
            // The boss's death unlocks and activates the object for pickup.
            Unlock();
            Activate();
        }

        public override void Operate()
        {
            // Does not call base.Operate; it runs the interact animation, the feedback and
            // OnOperate itself.
            StartCharacterInteractAnimationOnOperate();
            TriggerOperateFeedback();
            OnOperate();
        }

        protected override void OnOperate()
        {
            base.OnOperate();
            // The item is added and saved at the start of the sequence, before any animation, so
            // it is kept even if the sequence is cut short.
            Renderer.SetSortingOrder(-1);
            AddExplorationItem();
            StartXCoroutine(ProcessGetSwordOfLu());
        }

        private IEnumerator ProcessGetSwordOfLu()
        {
            Singleton<GameSetting>.Instance.Input.BlockCharacterInput();


            ForceVelocityAsset asset = ScriptableDataManager.FindForceVelocity(MoveToDestinationFV);
            // The push is skipped when the asset is invalid or the player is already close enough,
            // and then the one-second wait is skipped as well.
            if (TryStartForceVelocity(asset, Singleton<CharacterManager>.Instance.Player.position))
            {
                StartForceVelocity(asset);
                Singleton<CharacterManager>.Instance.Player.Face(InteractionPoint.position);
                yield return new WaitForSeconds(1.0f);
            }


            Singleton<CharacterManager>.Instance.Player.Face(InteractionPoint.position);
            Singleton<CharacterManager>.Instance.Player.Animator.UpdateAnimatorTriggerIfExists(PLAYER_ANIMATOR_PARAMETER_NAME);
            GlobalEvent<TimeLineNames>.Send(GlobalEventType.TIMELINE_PLAY, TimeLineNames.UseSwordOfLight);
            // Input stays blocked for 2.25 seconds of the timeline before the item message
            // appears; the timeline's own completion later calls ForceOperated.
            yield return new WaitForSeconds(2.25f);
            Singleton<GameSetting>.Instance.Input.UnblockCharacterInput();
            UIManager.Instance.SpawnItemMessage(ItemNames.SwordOfLu);
        }

        private void ForceOperated()
        {
            Lock();
            // Sets IsOperated directly and, through AddExplorationItem, saves again; the Contains
            // check keeps a second sword from being added when this runs after OnOperate has
            // already added one.
            IsOperated = true;
            PlayOperateAnimation();
            EffectGroup?.SetActive(false);
            AddExplorationItem();
        }

        private void AddExplorationItem()
        {
            if (!ProfileInfo.Inventory.Contains(ItemNames.SwordOfLu))
            {
                VItem newItem = Data.Game.VItemGenerator.CreateItem(ItemNames.SwordOfLu);
                ProfileInfo.Inventory.AddItem(newItem);
            }
            GameApp.Instance.SaveGameData();
        }

        private bool TryStartForceVelocity(ForceVelocityAsset asset, Vector3 playerPosition)
        {
            if (!asset.IsValid())
            {
                return false;
            }
            if (asset.Data.IsStopOnArrive)
            {
                // Example: a player at (0, 0) and a destination at (3, 4) give a distance of 5, so
                // with an ArriveDistance of 6 no push starts, and with 4 it does. Vector2 ignores
                // z.
                if (Vector2.Distance(playerPosition, DestinationPoint.position) < asset.Data.ArriveDistance)
                {
                    return false;
                }
            }
            else if (asset.Data.IsStopOnArriveX)
            {
                // With IsStopOnArriveX only the x values are compared; when neither flag is set,
                // the push always starts for a valid asset.
                if (playerPosition.x.GetDifference(DestinationPoint.position.x) < asset.Data.ArriveDistance)
                {
                    return false;
                }
            }
            return true;
        }

        private void StartForceVelocity(ForceVelocityAsset asset)
        {
            CharacterForceVelocity comp = Singleton<CharacterManager>.Instance.Player.FindAbility<CharacterForceVelocity>();
            // No push starts if the player lacks the ability or another force velocity is already
            // running.
            if (comp != null && comp.CurrentForceVelocityName == FVNames.None)
            {
                // True is passed when the player is left of the destination, and false when the
                // player is at it or to its right.
                if (Singleton<CharacterManager>.Instance.Player.position.x < DestinationPoint.position.x)
                {
                    comp.StartForceVelocity(asset, true, this);
                }
                else
                {
                    comp.StartForceVelocity(asset, false, this);
                }
            }
        }
    }
}
