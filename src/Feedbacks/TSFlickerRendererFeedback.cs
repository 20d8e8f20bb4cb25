/*
 * Makes a character's sprites flash in a color. On play it picks a FlickerAsset by index and
 * starts a flicker coroutine on every renderer, and on stop it turns the hit effect off on all of
 * them. AutoGetComponents can fill Renderers with the Body, Head and Armor sprites found under the
 * parent character's Model transform.
 */
using System.Collections.Generic;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Feedbacks
{
    public class TSFlickerRendererFeedback : TSFeedback
    {
        public SpriteRenderer[] Renderers;
        public FlickerAsset[] Assets;
        public bool UseCustomDuration;
        /// <summary>
        /// Used in place of the asset's FlickerDuration when UseCustomDuration is set.
        /// </summary>
        public float CustomDuration;

        /// <summary>
        /// Renderers stays as it was unless the collected list passes IsValid, so a list set by
        /// hand is not cleared when no parent character or Model is found.
        /// </summary>
        public override void AutoGetComponents()
        {
            TSCharacter Character = this.FindFirstParentComponent<TSCharacter>();
            if (Character != null)
            {
                Transform Model = Character.FindTransform("Model");
                if (Model != null)
                {
                    var findRenderers = new List<SpriteRenderer>();

                    SpriteRenderer body = Model.FindComponent<SpriteRenderer>("Body");
                    SpriteRenderer head = Model.FindComponent<SpriteRenderer>("Head");
                    SpriteRenderer armor = Model.FindComponent<SpriteRenderer>("Armor");

                    if (body != null)
                    {
                        findRenderers.Add(body);
                    }

                    if (head != null)
                    {
                        findRenderers.Add(head);
                    }

                    if (armor != null)
                    {
                        findRenderers.Add(armor);
                    }

                    if (findRenderers.IsValid())
                    {
                        Renderers = findRenderers.ToArray();
                    }
                }
            }
        }

        protected override void CustomPlayFeedback(Vector3 position, int index, float feedbacksIntensity = 1)
        {
            if (Assets == null)
            {
                return;
            }

            // A negative index is treated as 0, and an index past the end of Assets plays nothing.
            if (index < 0)
            {
                index = 0;
            }

            if (Assets.Length > index)
            {
                StartFlickRenderers(Assets[index]);
            }
        }

        protected override void CustomStopFeedback(Vector3 position, float feedbacksIntensity = 1)
        {
            base.CustomStopFeedback(position, feedbacksIntensity);
            StopFlickRenderers();
        }

        private void StartFlickRenderers(FlickerAsset asset)
        {
            if (Renderers != null)
            {
                float flickerTime = UseCustomDuration ? CustomDuration : asset.FlickerDuration;
                for (int i = 0; i < Renderers.Length; i++)
                {
                    // Each renderer gets the asset's color and blend before its own coroutine
                    // starts, and those coroutines run side by side.
                    Renderers[i].SetHitEffectColor(asset.FlickerColor, asset.FlickerBlend);
                    StartXCoroutine(Renderers[i].FlickerHitEffect(asset.FlickerSpeed, flickerTime, null));
                }
            }
        }

        private void StopFlickRenderers()
        {
            if (Renderers != null)
            {
                for (int i = 0; i < Renderers.Length; i++)
                {
                    Renderers[i].SetHitEffect(false);
                }
            }
        }
    }
}
