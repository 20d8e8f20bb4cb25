/*
 * Lays out imageCount copies of one sprite side by side under this RectTransform and slides them
 * sideways every frame. Once a copy passes the right end, it moves back by the row's full width,
 * so the row appears endless. Start builds the images and their offsets, and Update advances and
 * wraps them. OnSliderValueChanged rescales the container from the size captured in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace BeldeRen
{
    public class InfiniteScrollImage : MonoBehaviour
    {
        public float scrollSpeed = 0.5f;
        public int imageCount = 3;
        public float startPosition;                 // Image가 왼쪽->오른쪽 또는 오른쪽->왼쪽으로 생성되는 시작 지점
        public Sprite sprite;
        /// <summary>
        /// Position of each image relative to startPosition. Start overwrites it, so any values set
        /// beforehand are discarded.
        /// </summary>
        public float[] offsets;

        public float rectSizeOffsetX;
        private RectTransform rectTransform;
        private List<Image> images;

        /// <summary>
        /// Container size as of Awake. The slider scales from this fixed base, not from the current
        /// size.
        /// </summary>
        private Vector2 rectSize;

        private void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
            rectSize = rectTransform.sizeDelta;
        }

        private void Start()
        {
            images = new List<Image>();

            // 이미지 생성
            for (var i = 0; i < imageCount; i++)
            {
                var imageObject = new GameObject("Image_" + i);
                imageObject.transform.SetParent(transform);

                Image image = imageObject.AddComponent<Image>();
                image.sprite = sprite;
                image.rectTransform.sizeDelta = rectTransform.sizeDelta;
                image.rectTransform.localScale = Vector3.one;

                images.Add(image);
            }

            // 초기 Offset 설정
            offsets = new float[imageCount];
            var imageWidth = rectTransform.sizeDelta.x * imageCount;
            for (var i = 0; i < imageCount; i++)
            {
                // Centres the row on zero. For example, with width 100 and three images,
                // imageWidth is 300 and the offsets are -150, -50 and 50.
                offsets[i] = i * rectTransform.sizeDelta.x - imageWidth * 0.5f;
            }

            // 초기 위치 배치
            for (var i = 0; i < imageCount; i++)
            {
                images[i].rectTransform.anchoredPosition = new Vector2(startPosition + offsets[i], 0);
            }
        }

        private void Update()
        {
            for (int i = 0; i < imageCount; i++)
            {
                offsets[i] += scrollSpeed * Time.deltaTime;

                images[i].rectTransform.anchoredPosition = new Vector2(startPosition + offsets[i], 0);

                // 이미지가 오른쪽 끝을 벗어나면 왼쪽 끝으로 이동
                if (offsets[i] >= images[i].rectTransform.sizeDelta.x * imageCount * 0.5f)
                {
                    // The threshold is half the row width. With width 100 and three images, an
                    // offset that reaches 150 drops by 300 to -150, the leftmost slot.
                    offsets[i] -= images[i].rectTransform.sizeDelta.x * imageCount;
                }
            }
        }

        public void OnSliderValueChanged(float value)
        {
            if (rectTransform != null)
            {
                rectTransform.sizeDelta = new Vector2(rectSize.x * value + rectSizeOffsetX, rectSize.y);
            }
        }
    }
}
