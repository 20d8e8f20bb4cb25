/*
 * A reward crate that falls, lands and then offers a choice of reward boxes at its reward points.
 * AutoAddComponents and AutoSetting force a dynamic, non-trigger body with gravity 5.2 on the
 * InteractionObject layer, and fix the first two reward points at x = -2.31 and x = 2.00;
 * OnValidate logs any drift. Initialize picks the crate sprite from the area. SpawnRewardBoxes
 * draws one reward type per point from a shuffled deck. When any tracked box is operated,
 * OnOperate despawns the boxes that were not chosen. On hitting an obstacle, the crate becomes a
 * static trigger on the Default layer.
 */
using System.Collections.Generic;
using ObmeRix.Resource;
using ObmeRix.Stage;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix
{
    public class RewardBoxGroup : XBehaviour
    {
        /// <summary>
        /// Holds only the boxes spawned in the normal, non-forced mode; these are the ones
        /// OnOperate may despawn.
        /// </summary>
        private readonly List<RewardBox> _spawnedRewardBoxes = new List<RewardBox>();

        public Rigidbody2D Rigidbody;
        public Collider2D Collider;
        public SpriteRenderer Renderer;
        public SpriteRenderer FXRenderer;
        public Sprite[] Sprites;
        public string SpriteFolderPath;

        public Transform[] RewardPoints;

        public override void AutoGetComponents()
        {
            Rigidbody = GetComponent<Rigidbody2D>();
            Collider = GetComponent<Collider2D>();

            Renderer = this.FindComponent<SpriteRenderer>("Renderer");
            FXRenderer = this.FindComponent<SpriteRenderer>("Renderer/FX Renderer");
            FindSprite();

            // Reward points are the children found under "#Point/#RewardPoints".
            RewardPoints = this.FindTransformsInChildren("#Point/#RewardPoints");
        }

        private void FindSprite()
        {
        }

        public override void AutoAddComponents()
        {
            if (Rigidbody == null)
            {
                // A body is added only if none was found, with the same settings AutoSetting
                // applies to an existing one.
                Rigidbody = gameObject.AddComponent<Rigidbody2D>();
                Rigidbody.bodyType = RigidbodyType2D.Dynamic;
                Rigidbody.gravityScale = 5.2f;
            }

            if (Collider == null)
            {
                Collider = gameObject.AddComponent<BoxCollider2D>();
                Collider.isTrigger = false;
            }
        }

        public override void AutoSetting()
        {
            if (Rigidbody != null)
            {
                Rigidbody.bodyType = RigidbodyType2D.Dynamic;
                Rigidbody.gravityScale = 5.2f;
            }

            if (Collider != null)
            {
                Collider.isTrigger = false;
            }

            // InteractionObject while falling; on landing it drops to Default and becomes a trigger.
            gameObject.SetLayer(TSLayers.InteractionObject);

            // 보상 위치 설정
            if (RewardPoints != null)
            {
                // Only the first two points are placed; any further points keep their authored
                // positions.
                if (RewardPoints.Length >= 1)
                {
                    RewardPoints[0].transform.localPosition = new Vector3(-2.31f, 0, 0);
                }

                if (RewardPoints.Length >= 2)
                {
                    RewardPoints[1].transform.localPosition = new Vector3(2.00f, 0, 0);
                }
            }
        }

        public override void AutoNaming()
        {
        }

        private void OnValidate()
        {
            // 보상 위치 검사
            if (RewardPoints != null)
            {
                if (RewardPoints.Length >= 1)
                {
                    // Exact vector comparison against the values AutoSetting writes, so any manual
                    // edit to these points is reported.
                    if (RewardPoints[0].transform.localPosition != new Vector3(-2.31f, 0, 0))
                    {
                        Log.Error("{0}", this.GetHierarchyPath());
                    }
                }

                if (RewardPoints.Length >= 2)
                {
                    if (RewardPoints[1].transform.localPosition != new Vector3(2.00f, 0, 0))
                    {
                        Log.Error("{0}", this.GetHierarchyPath());
                    }
                }
            }
        }

        public void Initialize(AreaNames areaName)
        {
            if (Renderer != null)
            {
                // Sprites are indexed from area value 4: an area whose ToInt is 6 uses Sprites[2].
                // Areas whose index is negative or past the array keep the current sprite.
                int index = areaName.ToInt() - 4;
                if (Sprites != null && Sprites.Length > index && index >= 0)
                {
                    Renderer.TrySetSprite(Sprites[index]);
                }
            }

            if (FXRenderer != null)
            {
                // The FX renderer is shown only in the StolenMonastery area and hidden in every
                // other area.
                FXRenderer.gameObject.SetActive(areaName == AreaNames.StolenMonastery);
            }
        }

        public void SpawnRewardBoxes(UnityAction operatedEvent, bool isForceOperate)
        {
            if (RewardPoints == null)
            {
                return;
            }

            // The deck holds one each of Relic, SoulGem and Currency, is shuffled once, and gives
            // one pick per reward point.
            Deck<RewardTypes> rewardDeck = new Deck<RewardTypes>();
            rewardDeck.Add(RewardTypes.Relic);
            rewardDeck.Add(RewardTypes.SoulGem);
            rewardDeck.Add(RewardTypes.Currency);
            rewardDeck.Shuffle();

            RewardBox execute = null;
            for (int i = 0; i < RewardPoints.Length; i++)
            {
                // A point whose box fails to spawn is skipped; the deck pick for it is still
                // consumed.
                execute = ResourcesManager.SpawnRewardBox(rewardDeck.Pick(), RewardPoints[i]);
                if (execute == null)
                {
                    continue;
                }

                // The caller's event is registered before OnOperate, on every spawned box,
                // including forced ones.
                execute.RegisterOnOperateEvent(operatedEvent);
                execute.RegisterOnOperateEvent(OnOperate);

                // In forced mode, the box at the first point is marked operated and every other
                // box despawns at once. None of them are added to _spawnedRewardBoxes, so
                // OnOperate has nothing to clean up afterward.
                if (isForceOperate)
                {
                    if (i == 0)
                    {
                        execute.ForceSetOperated();
                    }
                    else
                    {
                        execute.ForceDespawn();
                    }
                }
                else
                {
                    _spawnedRewardBoxes.Add(execute);
                }
            }
        }

        private void OnOperate()
        {
            // Despawns every tracked box that is still unoperated, which leaves only the box the
            // player chose; the list itself is not cleared.
            for (int i = 0; i < _spawnedRewardBoxes.Count; i++)
            {
                if (!_spawnedRewardBoxes[i].IsOperated)
                {
                    _spawnedRewardBoxes[i].ForceDespawn();
                }
            }
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            // Only collisions with objects in the Obstacles layer mask count as landing.
            if (collision.gameObject.IsInMask(TSLayers.Mask.Obstacles) == true)
            {
                OnCollision();
            }
        }

        protected virtual void OnCollision()
        {
            if (Rigidbody != null)
            {
                Rigidbody.bodyType = RigidbodyType2D.Static;
            }

            if (Collider != null)
            {
                Collider.isTrigger = true;
            }

            // After landing, the crate leaves the InteractionObject layer.
            gameObject.SetLayer(TSLayers.Default);
        }
    }
}
