/*
 * On Start, gives the animator's "CycleOffset" parameter a random value and, when sprites are
 * assigned, shows one sprite picked at random from Sprites, so several copies of this object need
 * not animate or look alike. Component references can be filled in by an editor-only setup call.
 */
using System.Diagnostics;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class BackgroundObject : MonoBehaviour
    {
        public Animator Animator;
        public SpriteRenderer Renderer;

        public bool UseCycleOffset = false;
        public Sprite[] Sprites;
        public string SpriteFolderPath;

        #region 자동 설정

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are compiled only where
        /// UNITY_EDITOR is defined, so builds without that symbol skip them.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        public void AutoGetComponents()
        {
            Animator = GetComponentInChildren<Animator>();
            Renderer = GetComponentInChildren<SpriteRenderer>();

            FindSprites();
        }

        private void FindSprites()
        {
        }

        #endregion 자동 설정

        #region 컨트롤러

        private void Start()
        {
            SetCycleOffsetOfAnimator();
            SetRandomSprite();
        }

        private void SetCycleOffsetOfAnimator()
        {
            if (Animator != null)
            {
                Animator.UpdateAnimatorFloatIfExists("CycleOffset", TSRandomEx.GetFloatValue(), true);
            }
        }

        private void SetRandomSprite()
        {
            if (Renderer != null && Sprites.IsValid())
            {
                int randomIndex = TSRandomEx.Range(0, Sprites.Length);
                Sprite sprite = Sprites[randomIndex];
                Renderer.TrySetSprite(sprite);
            }
        }

        #endregion 컨트롤러
    }
}
