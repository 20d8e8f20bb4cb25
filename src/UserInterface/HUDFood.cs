/*
 * Shows the food and elixir the selected character is currently eating. After start it waits until
 * a character is selected and draws both items once. Afterwards each item is redrawn when its
 * matching eat event fires. Each refresh shows its item with the current name, or hides it when
 * nothing is being eaten.
 */
using System.Collections;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class HUDFood : XBehaviour
    {
        public UCFoodItem FoodItem;
        public UCElixirItem ElixirItem;

        /// <summary>
        /// Read anew on every access, so the view follows whichever character is selected at the
        /// time.
        /// </summary>
        private Data.VCharacter CharacterInfo => GameApp.GetSelectedCharacter();

        public override void AutoGetComponents()
        {
            FoodItem = GetComponentInChildren<UCFoodItem>();
            ElixirItem = GetComponentInChildren<UCElixirItem>();
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent.Register(GlobalEventType.PLAYER_CHARACTER_EAT_FOOD, RefreshFoodItem);
            GlobalEvent.Register(GlobalEventType.PLAYER_CHARACTER_EAT_ELIXIR, RefreshElixirItem);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent.Unregister(GlobalEventType.PLAYER_CHARACTER_EAT_FOOD, RefreshFoodItem);
            GlobalEvent.Unregister(GlobalEventType.PLAYER_CHARACTER_EAT_ELIXIR, RefreshElixirItem);
        }

        protected override void OnStart()
        {
            base.OnStart();

            StartXCoroutine(Initialize());
        }

        /// <summary>
        /// Checks every frame until a character is selected; until then nothing is drawn.
        /// </summary>
        IEnumerator Initialize()
        {
            yield return new WaitUntil(() =>
            {
                return (CharacterInfo != null);
            });

            //원격 서버로부터 받아오는 정보가 없어서 시작하자마자 바로 그려준다

            RefreshFoodItem();
            RefreshElixirItem();
        }

        /// <summary>
        /// Food also passes its duration stage to the item. With no selected character, both
        /// refreshes leave their items as they were.
        /// </summary>
        private void RefreshFoodItem()
        {
            if (CharacterInfo != null)
            {
                if (CharacterInfo.Food.EatingFood != null)
                {
                    FoodItem.Setup(CharacterInfo.Food.EatingFood.Name, CharacterInfo.Food.EatingFood.DurationStage);
                    FoodItem.SetActive(true);
                }
                else
                {
                    FoodItem.SetActive(false);
                }
            }
        }

        private void RefreshElixirItem()
        {

            if (CharacterInfo != null)
            {
                if (CharacterInfo.Elixir.EatingElixir != null)
                {
                    ElixirItem.Setup(CharacterInfo.Elixir.EatingElixir.Name);
                    ElixirItem.SetActive(true);
                }
                else
                {
                    ElixirItem.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Stacks the panel by column: y is 50 plus 50 per column, so column 0 gives 50 and column
        /// 2 gives 150. The x position is kept.
        /// </summary>
        public void SetPositionYByColumn(int column)
        {
            float y = 50 + (50 * column);
            rectTransform.anchoredPosition = rectTransform.anchoredPosition.ApplyY(y);
        }


    }
}
