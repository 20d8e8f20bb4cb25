/*
 * Puts the object on the minimap layer with no tag, and editor setup also disables its sprite
 * renderer.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class MinimapCharacterRenderer : XBehaviour
    {
        private SpriteRenderer _spriteRenderer;

        private TSCharacter _character;

        public override void AutoSetting()
        {
            var renderer = GetComponent<SpriteRenderer>();
            if (renderer != null)
            {
                renderer.enabled = false;
            }

            tag = GameTags.Untagged.ToString();
            Layer = TSLayers.Minimap;
        }

        protected void Awake()
        {
            // Repeats the tag and layer at runtime, then caches the sprite renderer and the owning
            // character.
            tag = GameTags.Untagged.ToString();
            Layer = TSLayers.Minimap;
            _spriteRenderer = GetComponent<SpriteRenderer>();
            _character = this.FindFirstParentComponent<TSCharacter>();
        }
    }
}
