/*
 * Drives one HUD potion button: its sprite, tint, count label and cooldown overlay, all read from
 * the selected profile on each access. The player-spawn, potion-equip and potion-unequip events,
 * as well as the public Refresh, run the same three refresh steps. The spawn event also clears the
 * cooldown. Only the Potion1 action reads real data. Any other ActionName gets no sprite, a count
 * of 0 and a gray look. The cooldown widget calls SpawnActivateEffect back, which shows a UI
 * effect at anchoredPosition3D shifted by EffectOffset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using TMPro;

using BeldeRen;

using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;

namespace ObmeRix.UserInterface
{
    public class UCPotionItem : XBehaviour
    {
        public ActionNames ActionName;
        public Image PotionImage;
        public TextMeshProUGUI CountText;
        public HUDCommandCooldown PotionCooldown;
        public Vector3 EffectOffset;

        /// <summary>
        /// Not cached: each read asks GameApp again, so every refresh follows whichever profile is
        /// selected at that moment.
        /// </summary>
        public VProfile ProfileInfo
        {
            get
            {
                return GameApp.GetSelectedProfile();
            }
        }

        public override void AutoGetComponents()
        {
            PotionImage = this.FindComponent<Image>("Potion Image");
            PotionCooldown = GetComponentInChildren<HUDCommandCooldown>();
            CountText = this.FindComponent<TextMeshProUGUI>("Count Text");
        }

        protected void Awake()
        {
            // Hands SpawnActivateEffect to the cooldown widget as its callback; the widget decides
            // when to invoke it.
            PotionCooldown.ActiavteAbleEvent(SpawnActivateEffect);
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            GlobalEvent<bool>.Register(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
            GlobalEvent<PotionNames>.Register(GlobalEventType.POTION_EQUIPED, OnPotionEquiped);
            GlobalEvent<PotionNames>.Register(GlobalEventType.POTION_UNEQUIPED, OnPotionUnequiped);
        }


        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent<bool>.Unregister(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
            GlobalEvent<PotionNames>.Unregister(GlobalEventType.POTION_EQUIPED, OnPotionEquiped);
            GlobalEvent<PotionNames>.Unregister(GlobalEventType.POTION_UNEQUIPED, OnPotionUnequiped);
        }



        private void OnPlayerCharacterSpawned(bool isCreatePlayer)
        {
            RefreshPotionImage();
            RefreshPotionSprite();
            RefreshCountText();

            // Only the spawn path resets the cooldown overlay. Equip and unequip refreshes leave a
            // running cooldown alone.
            DeactivatePotionCooldown();
        }

        private void OnPotionEquiped(PotionNames potionName)
        {
            RefreshPotionImage();
            RefreshPotionSprite();
            RefreshCountText();
        }

        private void OnPotionUnequiped(PotionNames potionName)
        {
            RefreshPotionImage();
            RefreshPotionSprite();
            RefreshCountText();
        }

        public void Refresh()
        {
            RefreshPotionImage();
            RefreshPotionSprite();
            RefreshCountText();
        }

        private void RefreshPotionImage()
        {
            if (PotionImage != null)
            {
                // Gray marks an empty stock. With no profile, or an action other than Potion1, the
                // count is 0, so the icon is gray in those cases too.
                if (GetPotionCount() > 0)
                {
                    PotionImage.color = Color.white;
                }
                else
                {
                    PotionImage.color = Color.gray;
                }
            }
        }
        public void RefreshPotionSprite()
        {
            // A null sprite hides the image instead of leaving an old sprite visible. This happens
            // when no profile is selected or the action is not Potion1.
            Sprite sprite = GetPotionSprite();
            if (sprite != null)
            {
                PotionImage.enabled = true;
                PotionImage.sprite = sprite;
            }
            else
            {
                PotionImage.enabled = false;
            }

            Log.Info(LogTags.Potion, $"HUD 물약 스프라이트를 갱신합니다. {ActionName}");
        }

        private Sprite GetPotionSprite()
        {
            if (ProfileInfo != null)
            {
                if (ActionName == ActionNames.Potion1)
                {
                    return ResourcesManager.LoadSprite(TSSpriteEx.GetSpriteName(ProfileInfo.Potion.Potion1Name));
                }
            }
            return null;
        }

        private void RefreshCountText()
        {
            int count = GetPotionCount();
            int maxCount = GetPotionMaxCount();

            // For example, 2 left of a maximum of 5 shows "2/5" in white. With 0 left the text is
            // cleared and turned gray, so the maximum is not shown at all.
            if (count > 0)
            {
                CountText.SetText(string.Format("{0}/{1}", count, maxCount));
            }
            else
            {
                CountText.ResetText();
            }

            if (count > 0)
            {
                CountText.SetTextColor(Color.white);
            }
            else
            {
                CountText.SetTextColor(Color.gray);
            }
        }

        private int GetPotionCount()
        {
            if (ProfileInfo != null)
            {
                if (ActionName == ActionNames.Potion1)
                {
                    return ProfileInfo.Potion.Potion1Count;
                }
            }

            return 0;
        }

        private int GetPotionMaxCount()
        {
            if (ProfileInfo != null)
            {
                if (ActionName == ActionNames.Potion1)
                {
                    return ProfileInfo.Potion.Potion1MaxCount;
                }
            }

            return 0;
        }

        public void ActivatePotionCooldown()
        {
            PotionCooldown.Activate(true);
        }

        public void DeactivatePotionCooldown()
        {
            PotionCooldown.Deactivate();
        }

        public void SetPotionCooldown(float cooldownRate, float lastTime)
        {
            // The rate is inverted for the fill, so a cooldownRate of 0.25 gives a fill amount of
            // 0.75; lastTime goes to the text unchanged.
            PotionCooldown.Fillamount(1.0f - cooldownRate);
            PotionCooldown.RefreshCooldownText(lastTime);
        }

        public void SpawnActivateEffect()
        {
            ResourcesManager.SpawnUIEffect(UIAnimationEffectNames.ActivateCommend, anchoredPosition3D + EffectOffset);
        }
    }
}
