/*
 * Base class for objects dropped into the world that can be picked up. Spawning activates the
 * mover and registers with DropObjectManager; despawning reverses both, and operating unregisters
 * early. While the mover is still running the object stays locked. Unlocking plays feedback and
 * activates at once unless an unlock animation plays, in which case TSDropObjectAnimator calls
 * Activate when the Activated state is entered. Selecting shows a name label and select feedback,
 * deselecting closes the label, and subclasses supply the label text and feedback indices.
 */
using System;
using ObmeRix.Data;
using ObmeRix.Feedbacks;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class DropObject : InteractionObject
    {
        public DropObjectNames DropObjectName;
        public DropObjectMover Mover;
        public TSPhysicsChecker PhysicsChecker;

        public TSFeedbacks UnlockFeedback;
        public TSFeedbacks SelectFeedback;
        public TSFeedbacks DeselectFeedback;

        /// <summary>
        /// The label currently shown for this object; it is null when none is open, which
        /// SpawnUIDetails checks to avoid opening a second one.
        /// </summary>
        protected UIDropItemDetails _dropObjectDetails;

        /// <summary>
        /// Entry indices passed to each PlayFeedbacks call; subclasses set them, for example
        /// DropConsumable sets the unlock index to 0.
        /// </summary>
        protected int _unlockFeedbackIndex;
        protected int _selectFeedback;
        protected int _deselectFeedback;

        public override InteractionObjectTypes Type => InteractionObjectTypes.DropObject;

        public override void AutoGetComponents()
        {
            Mover = GetComponent<DropObjectMover>();
            PhysicsChecker = GetComponent<TSPhysicsChecker>();
            // Feedbacks are looked up by child path and may be missing, and each trigger method
            // skips a null one.
            UnlockFeedback = this.FindComponent<TSFeedbacks>("#Feedbacks/Unlock");
            SelectFeedback = this.FindComponent<TSFeedbacks>("#Feedbacks/Select");
            DeselectFeedback = this.FindComponent<TSFeedbacks>("#Feedbacks/Deselect");
        }

        public override void AutoSetting()
        {
            Layer = BitConvert.Enum32ToInt<int>(24);
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
            Log.Info(LogTags.DropObject, "{0}, 드랍 오브젝트가 생성되었습니다.", this.GetHierarchyName());
            Mover?.Activate();
            // OnOperate and OnDespawn both remove this registration, the former only if the object
            // is still registered.
            Singleton<DropObjectManager>.Instance.Register(this);
        }

        public override void OnDespawn()
        {
            base.OnDespawn();
            base.OnDespawn();
            Log.Info(LogTags.DropObject, "{0}, 드랍 오브젝트를 디스폰합니다.", this.GetHierarchyName());
            Mover?.Deactivate();
            Singleton<DropObjectManager>.Instance.Unregister(this);
        }

        /// <summary>
        /// Reached either directly from Unlock or from the animator's Activated state.
        /// </summary>
        public override void Activate()
        {
            base.Activate();

            if (Detector != null)
            {
                Detector.Sort();
            }

            TriggerActivateFeedback();

            // When UseOperateOnUnlock is set, the object operates itself without being selected.
            if (UseOperateOnUnlock)
            {
                AutoOperate();
            }
        }

        public override bool DetermineLock()
        {
            // Stays locked while the drop motion is running, whatever the base class would decide.
            if (Mover != null && Mover.IsCompleted == false)
            {
                return true;
            }
            return base.DetermineLock();
        }

        public override void Lock()
        {
            base.Lock();
            Log.Info(LogTags.DropObject, "{0}, 드랍 오브젝트를 잠금합니다.", this.GetHierarchyName());

            PlayLockAnimation();
        }

        public override void Unlock()
        {
            base.Unlock();
            Log.Info(LogTags.DropObject, "{0}, 드랍 오브젝트의 잠금을 해제합니다.", this.GetHierarchyName());

            TriggerUnlockFeedback();

            // If an unlock animation is playing, activation is left to TSDropObjectAnimator;
            // otherwise it happens here immediately.
            bool isPlaying = PlayUnlockAnimation();
            if (!isPlaying)
            {
                Activate();
            }
        }

        public override void Select()
        {
            base.Select();
            SpawnUIDetails();

            TriggerSelectFeedback();
            Log.Info(LogTags.DropObject, "{0}, 드랍 오브젝트를 선택합니다.", this.GetHierarchyName());
        }

        public override void Deselect()
        {
            base.Deselect();
            DespawnUIDetails();

            TriggerDeselectFeedback();
            Log.Info(LogTags.DropObject, "{0}, 드랍 오브젝트를 선택해제합니다.", this.GetHierarchyName());
        }

        protected override void OnOperate()
        {
            TriggerOperateFeedback();

            // Removes the object only if it is still registered, since OnDespawn unregisters it as
            // well.
            if (Singleton<DropObjectManager>.Instance.Contains(this))
            {
                Singleton<DropObjectManager>.Instance.Unregister(this);
            }
        }

        /// <summary>
        /// Opens the label at most once. Currency drops and empty name strings get no label, and
        /// the spawned details are used only if they are a UIDropItemDetails.
        /// </summary>
        private void SpawnUIDetails()
        {
            if (_dropObjectDetails != null)
            {
                return;
            }
            if (DropObjectName.IsCurrency())
            {
                return;
            }

            string details = GetDropObjectNameString();
            if (string.IsNullOrEmpty(details))
            {
                return;
            }
            UIDetails uiDetails = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnIngameDetails(UIDetailsNames.DropItem, UINamePoint);
            if (uiDetails != null && uiDetails is UIDropItemDetails)
            {
                Log.Info(LogTags.DropObject, "드랍오브젝트의 정보UI를 스폰합니다. ", this.GetHierarchyName());
                _dropObjectDetails = uiDetails as UIDropItemDetails;
                _dropObjectDetails.Setup(details, transform);
            }
        }

        private void DespawnUIDetails()
        {
            if (_dropObjectDetails != null)
            {
                Log.Info(LogTags.DropObject, "드랍오브젝트의 정보UI를 디스폰합니다. ", this.GetHierarchyName());
                // Closes the label and clears the reference so that a later Select can open a
                // fresh one.
                _dropObjectDetails.CloseWithFailure();
                _dropObjectDetails = null;
            }
        }

        private void TriggerUnlockFeedback()
        {
            UnlockFeedback?.PlayFeedbacks(position, _unlockFeedbackIndex);
        }

        private void TriggerSelectFeedback()
        {
            SelectFeedback?.PlayFeedbacks(position, _selectFeedback);
        }

        private void TriggerDeselectFeedback()
        {
            DeselectFeedback?.PlayFeedbacks(position, _deselectFeedback);
        }

        /// <summary>
        /// The default label is the enum name; subclasses override it, and an empty string
        /// suppresses the label.
        /// </summary>
        public virtual string GetDropObjectNameString()
        {
            return DropObjectName.ToString();
        }

        public override string GetInteractionString()
        {
            return JsonDataManager.FindStringClone("Pickup");
        }

        /// <summary>
        /// The inventory-full soliloquy is shown only while a player exists.
        /// </summary>
        protected void SpawnWarningInventoryFullText()
        {
            if (Singleton<CharacterManager>.Instance.Player != null)
            {
                XStaticBehaiour<UIManager>.Instance.SpawnSoliloquy(SoliloquyTypes.InventoryBagFull);
            }
        }

        /// <summary>
        /// Prefixes each message with the hierarchy name so log lines identify the object.
        /// </summary>
        protected override void LogInfo(string format, params object[] args)
        {
            Log.Info(LogTags.DropObject, StringGetter.ConcatStringWithComma(this.GetHierarchyName(), format), args);
        }

        protected override void LogWarning(string format, params object[] args)
        {
            Log.Warning(LogTags.DropObject, StringGetter.ConcatStringWithComma(this.GetHierarchyName(), format), args);
        }
    }

    public static class DropObjectNameChecker
    {
        /// <summary>
        /// Gold, BronzeCoin and SilverCoin count as currency; any other name returns false.
        /// </summary>
        public static bool IsCurrency(this DropObjectNames dropObjectName)
        {
            switch (dropObjectName)
            {
                case DropObjectNames.Gold:
                case DropObjectNames.BronzeCoin:
                case DropObjectNames.SilverCoin:
                    return true;

                default:
                    return false;
            }
        }
    }
}
