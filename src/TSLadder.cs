/*
 * Marks a trigger area as a ladder: it reports characters with the target tag and layer entering
 * or leaving it to their CharacterLadder ability, and it can place an attached LadderPlatform at
 * the ladder's top. AutoSetting prepares tags and layers in the editor, while Awake and OnStart
 * repeat the collider lookup, layer setting and platform setup at runtime through Initialization.
 */
using BeldeRen;

namespace ObmeRix
{
    public class TSLadder : BeldeRen.XBehaviour
    {
        public enum LadderTypes
        {
            Simple,
            BiDirectional
        }

        public TSLadder.LadderTypes LadderType;

        public UnityEngine.BoxCollider2D LadderCollider;

        public UnityEngine.BoxCollider2D LadderPlatformBoxCollider2D { get; protected set; }

        public UnityEngine.EdgeCollider2D LadderPlatformEdgeCollider2D { get; protected set; }

        /// <summary>
        /// Gives the world center of the ladder's box bounds, or the zero vector when no collider
        /// is assigned.
        /// </summary>
        public UnityEngine.Vector3 CenterPosition
        {
            get
            {
                if (LadderCollider != null)
                {
                    return LadderCollider.bounds.center;
                }

                return UnityEngine.Vector3.zero;
            }
        }

        public UnityEngine.GameObject LadderPlatform;

        public bool AutoPositionLadderPlatform;

        public bool CenterCharacterOnLadder = true;

        public bool EnableRenderer;

        public GameTags TargetTag;

        public UnityEngine.LayerMask TargetLayerMask;

        /// <summary>
        /// Scratch vector reused by RepositionLadderPlatform between its read and its write of the
        /// platform's local position.
        /// </summary>
        protected UnityEngine.Vector3 _newLadderPlatformPosition;

        public override void AutoGetComponents()
        {
            LadderCollider = GetComponent<UnityEngine.BoxCollider2D>();
        }

        public override void AutoSetting()
        {
            // A parent Tilemap, when one is found, is moved to the Ladders layer as well as this
            // object.
            UnityEngine.Tilemaps.Tilemap tilemap = this.FindFirstParentComponent<UnityEngine.Tilemaps.Tilemap>();

            if (tilemap != null)
            {
                tilemap.gameObject.SetLayer(TSLayers.Ladders);
            }

            // Only Character-tagged colliders on the player mask are reported; the ladder itself
            // is untagged and placed on the Ladders layer.
            TargetTag = GameTags.Character;
            TargetLayerMask = TSLayers.Mask.Player;

            gameObject.tag = GameTags.Untagged.ToString();
            gameObject.layer = TSLayers.Ladders;

            Initialization();
        }

        protected void Awake()
        {
            // Fetches the collider only when no reference was assigned at all.
            if (ReferenceEquals(LadderCollider, null))
            {
                LadderCollider = GetComponent<UnityEngine.BoxCollider2D>();
            }

            gameObject.SetLayer(TSLayers.Ladders);
        }

        protected override void OnStart()
        {
            base.OnStart();

            Initialization();
        }

        protected virtual void Initialization()
        {
            // Caches whichever platform colliders exist; with neither one, a warning is logged and
            // repositioning leaves the platform where it is.
            if (LadderPlatform != null)
            {
                LadderPlatformBoxCollider2D = LadderPlatform.GetComponent<UnityEngine.BoxCollider2D>();
                LadderPlatformEdgeCollider2D = LadderPlatform.GetComponent<UnityEngine.EdgeCollider2D>();

                if (LadderPlatformBoxCollider2D == null && LadderPlatformEdgeCollider2D == null)
                {
                    UnityEngine.Debug.LogWarning(name + " : 이 사다리의 LadderPlatform에 BoxCollider2D 또는 EdgeCollider2D가 없습니다");
                }

                if (AutoPositionLadderPlatform)
                {
                    RepositionLadderPlatform();
                }
            }
        }

        /// <summary>
        /// A box platform takes precedence over an edge one. For example, ladder height 4 and box
        /// height 0.5 give local y = 2 − 0.25 = 1.75, while an edge platform goes to y = 2. X is
        /// zeroed and z copies the ladder's world z.
        /// </summary>
        protected virtual void RepositionLadderPlatform()
        {
            if (LadderCollider == null)
            {
                return;
            }

            if (LadderPlatformBoxCollider2D != null)
            {
                _newLadderPlatformPosition = LadderPlatformBoxCollider2D.transform.localPosition;
                _newLadderPlatformPosition.x = 0;
                _newLadderPlatformPosition.y = LadderCollider.bounds.size.y * 0.5f - LadderPlatformBoxCollider2D.bounds.size.y * 0.5f;
                _newLadderPlatformPosition.z = transform.position.z;
                LadderPlatformBoxCollider2D.transform.localPosition = _newLadderPlatformPosition;
            }
            else
            {
                if (LadderPlatformEdgeCollider2D != null)
                {
                    _newLadderPlatformPosition = LadderPlatformEdgeCollider2D.transform.localPosition;
                    _newLadderPlatformPosition.x = 0;
                    _newLadderPlatformPosition.y = LadderCollider.bounds.size.y * 0.5f;
                    _newLadderPlatformPosition.z = transform.position.z;
                    LadderPlatformEdgeCollider2D.transform.localPosition = _newLadderPlatformPosition;
                }
            }
        }

        /// <summary>
        /// Ignores colliders without a TSCharacter or without a CharacterLadder ability; otherwise
        /// the ladder registers itself with that ability.
        /// </summary>
        protected virtual void OnTriggerEnter2D(UnityEngine.Collider2D collider)
        {
            if (GameTagComparer.CompareTag(collider, TargetTag) && collider.IsInMask(TargetLayerMask))
            {
                TSCharacter character = collider.gameObject.GetComponentNoAlloc<TSCharacter>();

                if (character == null)
                {
                    return;
                }

                CharacterLadder characterLadder = character.FindAbility<CharacterLadder>();

                if (characterLadder == null)
                {
                    return;
                }

                characterLadder.AddCollidingLadder(this);
            }
        }

        /// <summary>
        /// Uses the same filtering as OnTriggerEnter2D, removing this ladder from the ability's
        /// colliding ladders.
        /// </summary>
        protected virtual void OnTriggerExit2D(UnityEngine.Collider2D collider)
        {
            if (GameTagComparer.CompareTag(collider, TargetTag) && collider.IsInMask(TargetLayerMask))
            {
                TSCharacter character = collider.gameObject.GetComponentNoAlloc<TSCharacter>();

                if (character == null)
                {
                    return;
                }

                CharacterLadder characterLadder = character.FindAbility<CharacterLadder>();

                if (characterLadder == null)
                {
                    return;
                }

                characterLadder.RemoveCollidingLadder(this);
            }
        }
    }
}
