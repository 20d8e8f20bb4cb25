/*
 * Passes sorting layer and order changes to its SpriteRenderer, which AutoGetComponents must
 * assign before either setter is called.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix {
    public class VFXRenderer : XBehaviour {
        public SpriteRenderer SpriteRenderer;

        public override void AutoGetComponents() {
            SpriteRenderer = GetComponent<SpriteRenderer>();
        }

        public void SetSortingLayerName(string layerName) {
            SpriteRenderer.SetSortingLayer(layerName);
        }

        public void SetSortingOrder(int order) {
            SpriteRenderer.SetSortingOrder(order);
        }
    }
}
