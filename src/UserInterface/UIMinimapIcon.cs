/*
 * A pooled minimap marker for one tracked Transform, identified by a name type and an integer TID.
 * The controller spawns it from the pool and calls Setup, and Despawn later returns it to the
 * pool. Despawn does not touch the controller's list, so the caller must remove the icon from that
 * list. Setup picks a sprite and scale by name type, looks up NPC icons through NPC data, and
 * shows the icon image one frame after setup. Arrow icons pulse their alpha through a coroutine
 * that Despawn stops.
 */
using Lean.Pool;
using System.Collections;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIMinimapIcon : XBehaviour, IPoolable
    {
        public MinimapObjectNames Name;
        public int TID;
        public Transform TargetPoint;
        /// <summary>
        /// Null when no TSUIAnimationImage child exists.
        /// </summary>
        public Image TrackingFrame
        {
            get
            {
                if (QuestTrackingAnimation != null)
                {
                    return QuestTrackingAnimation.AnimationImage;
                }
                return null;
            }
        }

        //========================================================
        public UIMinimap Minimap { get; set; }
        public XImage IconImage;
        public XImage RangeImage;
        public TSUIAnimationImage QuestTrackingAnimation;

        /// <summary>
        /// Non-null only while the twinkle runs; this check keeps it from being started twice.
        /// </summary>
        private Coroutine _twinkleCoroutine = null;

        public override void AutoGetComponents()
        {
            // Icon and range images are looked up by those child object names.
            IconImage = this.FindComponent<XImage>("Icon Image");
            RangeImage = this.FindComponent<XImage>("Range Image");
            QuestTrackingAnimation = GetComponentInChildren<TSUIAnimationImage>();
        }

        void OnApplicationQuit()
        {
            // Icons still active at quit are handed back to the pool.
            if (ActiveInHierarchy)
            {
                Despawn();
            }
        }

        public void Setup(UIMinimap minimap, MinimapObjectNames name, int minimapTID, Transform targetPoint)
        {
            Minimap = minimap;
            Name = name;
            TID = minimapTID;
            TargetPoint = targetPoint;

            // The icon and the quest frame start hidden. Activate shows the icon a frame later,
            // and the quest frame stays off until ActivateQuest.
            IconImage.SetActive(false);
            QuestTrackingAnimation.SetActive(false);
            SetIcon(name, minimapTID);

            CoroutineNextFrame(Activate);
        }

        public void Activate()
        {
            // Range markers draw only their RangeImage, so their icon image stays off.
            if (Name == MinimapObjectNames.Range)
            {
                IconImage.SetActive(false);
            }
            else
            {
                IconImage.SetActive(true);
            }
        }

        public void ActivateQuest()
        {
            QuestTrackingAnimation.SetActive(true);
        }

        public void DeactivateQuest()
        {
            QuestTrackingAnimation.SetActive(false);
        }

        /// <summary> 추적자와 아이콘의 위치 오프셋 </summary>
        public void RefreshPoint(MinimapObjectNames name, Vector3 offset)
        {
            // Example: a WayPoint with offset (3, 0) ends at (3, -8, 0). Enemy, Player and Boss
            // icons are moved 2 to the left, and other names use the offset alone.
            anchoredPosition3D = Vector3.zero + offset;

            if (name == MinimapObjectNames.WayPoint)
            {
                anchoredPosition3D = new Vector3(0, -8) + offset;
            }
            else if (name == MinimapObjectNames.Enemy ||
                    name == MinimapObjectNames.Player ||
                    name == MinimapObjectNames.Boss)
            {
                anchoredPosition3D = new Vector3(-2, 0) + offset;
            }
        }

        private void SetIcon(MinimapObjectNames name, int minimapTID)
        {
            switch (name)
            {
                case MinimapObjectNames.NPC:
                {
                    // The TID is turned back into an NPCNames value. If nothing matches or the
                    // data is invalid, the method returns early and leaves whatever sprite the
                    // pooled image already had.
                    var npcName = TSEnumEx.GetContatinsKey<NPCNames>(minimapTID);
                    if (npcName == NPCNames.None)
                    {
                        return;
                    }

                    var npcData = JsonDataManager.FindNPCDataClone(npcName);
                    if (!npcData.IsValid())
                    {
                        return;
                    }

                    // A typed NPC whose sprite loads gets that sprite at full scale; otherwise
                    // control breaks out to the default sprite below.
                    if (npcData.Type != NPCTypes.None)
                    {
                        Sprite iconSprite = ResourcesManager.LoadSprite(npcData.Type.GetSpriteName());
                        if (iconSprite != null)
                        {
                            IconImage.SetSprite(iconSprite);
                            IconImage.rectTransform.localScale = Vector3.one;
                            return;
                        }
                    }
                }
                break;

                case MinimapObjectNames.Arrow:
                {
                    StartTwinkileIcon();
                    IconImage.SetSprite(Name.GetSpriteName());
                    // The negative x mirrors the arrow horizontally at 0.4 scale.
                    IconImage.rectTransform.localScale = new Vector3(-0.4f, 0.4f);
                }
                return;

            }

            // The default for names without a case and for NPCs that fall through: a sprite chosen
            // by name at 0.7 scale. It reads the Name field, which Setup sets before calling this.
            IconImage.SetSprite(Name.GetSpriteName());
            IconImage.rectTransform.localScale = new Vector3(0.7f, 0.7f);
        }

        public void CheckConnect()
        {
            // Despawns the icon if the controller no longer lists its name and TID; no list
            // removal is needed because the icon is already absent.
            if (!UIManager.Instance.HUDMinimap.Controller.Contains(Name, TID))
            {
                Despawn();
            }
        }

        public void Despawn()
        {
            // Range alpha is reset because ShowRange raised it; otherwise a reused pooled instance
            // would reappear with a visible range.
            RangeImage.SetAlpha(0f);
            IconImage.SetActive(false);
            StopTwinkleIcon();
            ResourcesManager.Despawn(gameObject);
        }

        public void OnDespawn()
        {
        }

        public void OnSpawn()
        {
        }

        public void StartTwinkileIcon()
        {
            if (_twinkleCoroutine == null)
            {
                _twinkleCoroutine = StartXCoroutine(ProcessTwinkle());
            }
        }

        public void StopTwinkleIcon()
        {
            if (_twinkleCoroutine != null)
            {
                // Alpha is set back to 1 because the twinkle may have stopped at any level.
                StopXCoroutine(ref _twinkleCoroutine);
                _twinkleCoroutine = null;

                IconImage.SetAlpha(1f);
            }
        }

        /// <summary>
        /// Alpha starts at 1 and changes by one per second: down to 0.2, then back up to 1, about
        /// 1.6 seconds per cycle, until StopTwinkleIcon stops it.
        /// </summary>
        private IEnumerator ProcessTwinkle()
        {
            var colorAmount = 1f;
            var maxAmount = true;

            while (true)
            {
                if (!maxAmount)
                {
                    colorAmount += Time.deltaTime;
                }
                else
                {
                    colorAmount -= Time.deltaTime;
                }

                if (colorAmount >= 1f)
                {
                    maxAmount = true;
                }
                else if (colorAmount <= 0.2f)
                {
                    maxAmount = false;
                }

                IconImage.SetAlpha(colorAmount);
                yield return null;
            }
        }
    }
}
