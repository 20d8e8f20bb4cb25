/*
 * Plays frame-by-frame sprite animation on a UI Image in one of three ways: an endless loop, a
 * start section that then loops a tail of the array, or a single pass. Sprites and _startCount are
 * filled by SetSprites or SetStartAndLoopSprite, or set in the inspector, and OnEnabled replays
 * them according to StartLoop and StartOnceAndLoop. Loop playback shares one coroutine handle,
 * _loopCoroutine, so each new loop request stops the previous one first. The single pass is kept
 * in _onlyOneCorutine, apart from the loop. SetSprite switches to one static sprite and drops the
 * frame array.
 */
using System.Collections;
using System.Collections.Generic;
using ObmeRix;
using ObmeRix.Data;
using ObmeRix.Resource;
using UnityEngine;
using UnityEngine.UI;


namespace BeldeRen
{
    public class TSUIAnimationImage : TSUIPointerEvent
    {
        /// <summary>
        /// Frame array used by the play methods; for start-and-loop playback the first _startCount
        /// entries are the start section and the rest repeat.
        /// </summary>
        public Sprite[] Sprites;
        public Image AnimationImage;

        [Tooltip("스프라이트가 활성화될때 자동적으로 루프합니다.")]
        public bool StartLoop = false;

        [Tooltip("스프라이트가 활성화될때 시작 애니메이션 후 루프합니다")]
        public bool StartOnceAndLoop = false;
        /// <summary>
        /// When set, the single pass deactivates this object after its last frame; loop playback
        /// does not read it.
        /// </summary>
        public bool LastAnimationDeactivate = false;
        public bool UseNativeSpriteSize = false; // 이미지의 기본 사이즈를 변경하지 않기위한 옵션

        [Tooltip("기본(루프) 애니메이션의 속도를 지정합니다. / 값이 높을 수록 느려집니다.")]
        public float AnimationSpeed = 0.05f;

        [Tooltip("시작 애니메이션과 루프애니메이션이 존재할때 시작 애니메이션의 속도를 지정합니다. / 값이 높을 수록 느려집니다.")]
        public float StartAnimationSpeed = 0.05f;

        public string SpriteFolderPath; // 불필요하지만 에셋정리 프로그램의 원복을 위해 남김...

        /// <summary>
        /// Number of start frames at the front of Sprites, passed as loopCount so that re-enabling
        /// replays the start section before looping.
        /// </summary>
        private int _startCount = 0;
        /// <summary>
        /// Index of the frame on screen; each coroutine resets it to 0 when it starts.
        /// </summary>
        private int _currentIndex = 0;

        protected Coroutine _loopCoroutine = null;
        protected Coroutine _onlyOneCorutine = null;

        public bool IsPlayOnlyOneCorutine
        {
            get
            {
                return _onlyOneCorutine != null;
            }
        }

        /// <summary>
        /// Reads and moves the RectTransform of AnimationImage, not the one on this object.
        /// </summary>
        public Vector3 AnchoredPosition3D
        {
            get
            {
                return AnimationImage.GetComponent<RectTransform>().anchoredPosition3D;
            }
            set
            {
                AnimationImage.GetComponent<RectTransform>().anchoredPosition3D = value;
            }
        }

        public override void AutoGetComponents()
        {
            // A child named Mask takes precedence: when it exists, the image is looked up under it
            // rather than under this object.
            Mask mask = this.FindComponent<Mask>("Mask");
            if (mask != null)
            {
                AnimationImage = mask.FindComponent<Image>("Animation Image");
            }
            else
            {
                AnimationImage = this.FindComponent<Image>("Animation Image");
            }

            FindSprites();
        }

        void FindSprites()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            // Fills the reference only when the inspector left it empty, and searches directly
            // under this object without the Mask step.
            if (AnimationImage == null)
            {
                AnimationImage = this.FindComponent<Image>("Animation Image");
            }
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            if (StartLoop && Sprites.IsValid())
            {
                PlayAnimationLoop(Sprites);
            }

            // Both flags may be set; this call runs second and replaces the plain loop, because
            // both store their coroutine in _loopCoroutine.
            if (StartOnceAndLoop && Sprites.IsValid())
            {
                PlayAnimationStartLoop(Sprites, _startCount);
            }
        }

        public void SetStartAndLoopSprite(ItemNames itemName)
        {
            // Only items whose cloned data contains the Legendary grade are animated; every other
            // item gets one static sprite.
            if (JsonDataManager.FindItemDataClone(itemName).ContainsGrade(GradeNames.Legendary))
            {
                List<Sprite> tempList = new List<Sprite>();

                var temp1 = ResourcesManager.LoadSpriteInTexture(TSSpriteEx.GetDetailsStartName(itemName));
                if (temp1.IsValid())
                {
                    // The start frame count marks where the loop section begins in the combined
                    // array built below.
                    _startCount = temp1.Length;
                    tempList.AddRange(temp1);
                }
                else
                {
                    _startCount = 0;
                }
                
                var temp2 = ResourcesManager.LoadSpriteInTexture(TSSpriteEx.GetDetailsLoopName(itemName));
                if (temp2.IsValid())
                {
                    tempList.AddRange(temp2);
                }

                // Start frames come first, then loop frames; when neither texture yields frames,
                // the item's ordinary sprite texture is sliced into frames instead.
                if (tempList.Count > 0)
                {
                    Sprites = tempList.ToArray();
                }
                else
                {
                    string spriteName = TSSpriteEx.GetSpriteName(itemName);
                    Sprites = ResourcesManager.LoadSpriteInTexture(spriteName);                    
                }
                
                // Start frames decide the mode: with them, the start section plays once and the
                // tail loops; without them, the whole array loops.
                if (temp1.IsValid())
                {
                    PlayAnimationStartLoop(Sprites, _startCount);
                    return;
                }

                if (Sprites.IsValid())
                {
                    PlayAnimationLoop(Sprites);
                    return;
                }
            }
            else
            {
                SetSprite(TSSpriteEx.GetSpriteName(itemName));
            }
        }

        public void SetSprite(string spriteName)
        {
            var sprite = ResourcesManager.LoadSprite(spriteName);
            if (sprite != null)
            {
                AnimationImage.SetSprite(sprite, UseNativeSpriteSize);
            }

            // The static sprite ends any loop and clears Sprites so OnEnabled will not restart the
            // old animation; if loading fails, the previous image stays but the animation still
            // stops.
            StopXCoroutine(ref _loopCoroutine);
            Sprites = null;
        }
        public void SetSprite(string spriteName, string defaultSpriteName)
        {
            var sprite = ResourcesManager.LoadSprite(spriteName);
            if (sprite != null)
            {
                AnimationImage.SetSprite(sprite, UseNativeSpriteSize);
            }
            else
            {
                // The fallback name is tried only when the first one fails to load.
                sprite = ResourcesManager.LoadSprite(defaultSpriteName);
                if (sprite != null)
                {
                    AnimationImage.SetSprite(sprite, UseNativeSpriteSize);
                }
            }

            StopXCoroutine(ref _loopCoroutine);
            Sprites = null;
        }

        /// <summary>
        /// Loads every sprite in one texture as frames and loops them; an invalid result leaves any
        /// current loop running.
        /// </summary>
        public void SetSprites(string textureName)
        {
            Sprites = ResourcesManager.LoadSpriteInTexture(textureName);
            if (Sprites.IsValid())
            {
                PlayAnimationLoop(Sprites);
            }
        }

        public void PlayOnlyOneCoroutine()
        {
            StopXCoroutine(ref _onlyOneCorutine);
            _onlyOneCorutine = StartXCoroutine(PlayOneSprites(Sprites));
        }

        /// <summary>
        /// Restarts the single pass from frame 0 with the given frames, without replacing Sprites.
        /// </summary>
        public void PlayOnlyOneCoroutine(Sprite[] sprites)
        {
            if (!sprites.IsValid())
            {
                return;
            }

            StopXCoroutine(ref _onlyOneCorutine);
            _onlyOneCorutine = StartXCoroutine(PlayOneSprites(sprites));
        }

        /// <summary>
        /// Invalid input returns before anything is stopped, so the current loop keeps playing.
        /// </summary>
        public void PlayAnimationLoop(Sprite[] sprites)
        {
            if (!sprites.IsValid())
            {
                return;
            }

            StopXCoroutine(ref _loopCoroutine);
            _loopCoroutine = StartXCoroutine(PlaySprites(sprites));
        }

        /// <summary>
        /// Replaces any running loop with start-then-loop playback; loopCount is the number of
        /// start frames.
        /// </summary>
        public void PlayAnimationStartLoop(Sprite[] sprites, int loopCount)
        {
            StopXCoroutine(ref _loopCoroutine);
            _loopCoroutine = StartXCoroutine(PlaySprites(sprites, loopCount));
        }

        /// <summary>
        /// One pass through the frames. Example with 3 frames: frame 0 shows at once, then after
        /// each wait frames 1, 2 and 2 again, because the index is clamped to the last frame; the
        /// pass lasts 3 × speed, and the last frame is held one extra interval. The speed is read
        /// once at the start.
        /// </summary>
        protected IEnumerator PlayOneSprites(Sprite[] sprites)
        {
            if (sprites.Length == 0)
            {
                Log.Warning("스프라이트가 할당되지 않습니다.");
                yield break;
            }

            _currentIndex = 0;
            float speed = AnimationSpeed;
            Sprite sprite = sprites[_currentIndex];
            AnimationImage.SetSprite(sprite, UseNativeSpriteSize);

            for (int i = 0; i < sprites.Length; i++)
            {
                _currentIndex = Mathf.Min(_currentIndex + 1, sprites.Length - 1);

                yield return new WaitForSeconds(speed);
                sprite = sprites[_currentIndex];
                AnimationImage.SetSprite(sprite, UseNativeSpriteSize);
            }

            // Clears the one-shot handle when the pass ends, before the optional deactivation.
            StopXCoroutine(ref _onlyOneCorutine);

            if (LastAnimationDeactivate)
            {
                SetActive(false);
            }
        }

        /// <summary>
        /// Endless loop that wraps by modulo; AnimationSpeed is read before every frame, so a
        /// change takes effect on the next frame.
        /// </summary>
        protected IEnumerator PlaySprites(Sprite[] sprites)
        {
            if (sprites.Length == 0)
            {
                Log.Warning("스프라이트가 할당되지 않습니다.");
                yield break;
            }

            _currentIndex = 0;
            Sprite sprite = sprites[_currentIndex];
            AnimationImage.SetSprite(sprite, UseNativeSpriteSize);

            while (true)
            {
                _currentIndex = (_currentIndex + 1) % sprites.Length;

                yield return new WaitForSeconds(AnimationSpeed);
                sprite = sprites[_currentIndex];
                AnimationImage.SetSprite(sprite, UseNativeSpriteSize);
            }
        }

        /// <summary>
        /// Start-then-loop playback, where loopCount is the first index of the loop section.
        /// </summary>
        protected IEnumerator PlaySprites(Sprite[] sprites, int loopCount)
        {
            if (sprites.Length == 0)
            {
                Log.Warning("스프라이트가 할당되지 않습니다.");
                yield break;
            }

            _currentIndex = 0;
            float speed = StartAnimationSpeed;
            Sprite sprite = sprites[_currentIndex];
            AnimationImage.SetSprite(sprite, UseNativeSpriteSize);

            while (true)
            {
                _currentIndex = (_currentIndex + 1) % sprites.Length;
                // Example with 7 frames and loopCount 3: the waits before frames 1 and 2 use
                // StartAnimationSpeed, and from the wait before frame 3 on AnimationSpeed applies;
                // after 6 the wrap to 0 is redirected to 3, so frames 3 to 6 repeat. With
                // loopCount 0 the first pass uses the start speed and later passes use the loop
                // speed; with loopCount at or past the length, the whole array loops at the start
                // speed.
                if (_currentIndex == 0 && loopCount < sprites.Length)
                {
                    _currentIndex = loopCount;
                }

                if (_currentIndex == loopCount)
                {
                    speed = AnimationSpeed;
                }

                yield return new WaitForSeconds(speed);
                sprite = sprites[_currentIndex];
                AnimationImage.SetSprite(sprite, UseNativeSpriteSize);
            }
        }

        public void SetHitEffectBlend(float value)
        {
            AnimationImage.SetHitEffectBlend(value);
        }
    }
}
