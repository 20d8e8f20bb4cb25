/*
 * Marks a grab point: when a Character-tagged collider on the player mask enters its trigger, it
 * forwards the collider and itself to the player's CharacterLedgeHang ability, carrying the grab
 * direction and offsets stored here.
 */
using BeldeRen;

namespace ObmeRix
{
    [UnityEngine.RequireComponent(typeof(UnityEngine.Collider2D))]
    public class TSLedge : BeldeRen.XBehaviour
    {
        public enum LedgeGrabDirections
        {
            Left,
            Right
        }

        public UnityEngine.SpriteRenderer Renderer;

        public TSLedge.LedgeGrabDirections LedgeGrabDirection;

        public UnityEngine.Vector3 HangOffset;

        public UnityEngine.Vector3 ClimbOffset;

        public GameTags TargetTag;

        public UnityEngine.LayerMask TargetLayerMask;

        /// <summary>
        /// Looked up lazily from CharacterManager's Player on the first qualifying entry and then
        /// kept; it stays null while no player exists.
        /// </summary>
        private CharacterLedgeHang _ledgeHang;

        public override void AutoGetComponents()
        {
            Renderer = GetComponentInChildren<UnityEngine.SpriteRenderer>();
        }

        public override void AutoSetting()
        {
            TargetTag = GameTags.Character;
            TargetLayerMask = TSLayers.Mask.Player;

            gameObject.tag = GameTags.Untagged.ToString();
            gameObject.layer = TSLayers.Ledge;
        }

        /// <summary>
        /// The child sprite is hidden at runtime, leaving the ledge as an invisible trigger.
        /// </summary>
        protected void Awake()
        {
            Renderer = GetComponentInChildren<UnityEngine.SpriteRenderer>();

            if (Renderer != null)
            {
                Renderer.enabled = false;
            }
        }

        protected virtual void OnTriggerEnter2D(UnityEngine.Collider2D collider)
        {
            if (GameTagComparer.CompareTag(collider, TargetTag) == false)
            {
                return;
            }

            if (collider.IsInMask(TargetLayerMask) == false)
            {
                return;
            }

            // The ability always comes from the current player, not from the entering collider's
            // object.
            if (_ledgeHang == null && Singleton<CharacterManager>.Instance.Player != null)
            {
                _ledgeHang = Singleton<CharacterManager>.Instance.Player.FindAbility<CharacterLedgeHang>();
            }

            if (_ledgeHang != null)
            {
                _ledgeHang.OnLedgeTrigger(collider, this);
            }
        }
    }
}
