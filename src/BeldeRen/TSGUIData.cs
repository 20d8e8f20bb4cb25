using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// 개발자 GUI 창과 그 안의 버튼, 레이블의 크기와 스타일
    /// </summary>
    public class TSGUIData
    {
        #region Size

        public float WindowWidth { get; private set; }
        public float WindowHeight { get; private set; }
        public float ButtonWidth { get; private set; }
        public float ButtonHeight { get; private set; }

        #endregion

        #region Style

        public GUIStyle TitleStyle { get; } = new GUIStyle() { richText = true };
        public GUIStyle ContentStyle { get; } = new GUIStyle() { richText = true, wordWrap = true };
        public GUIStyle SubContentStyle { get; } = new GUIStyle() { richText = true, wordWrap = true };
        public GUIStyle TextureStyle { get; } = new GUIStyle();

        /// <summary>
        /// The window takes the given size; a button is a quarter of the window wide and a
        /// twentieth high, and the fonts follow the button height.
        /// </summary>
        public void RefreshSize(float windowWidth, float windowHeight)
        {
            WindowWidth = windowWidth;
            WindowHeight = windowHeight;
            ButtonWidth = windowWidth / 4f;
            ButtonHeight = windowHeight / 20f;

            int fontSize = Mathf.Max(1, Mathf.RoundToInt(ButtonHeight * 0.5f));
            TitleStyle.fontSize = fontSize;
            TitleStyle.normal.textColor = Color.white;
            ContentStyle.fontSize = fontSize;
            ContentStyle.normal.textColor = Color.white;
            SubContentStyle.fontSize = Mathf.Max(1, fontSize - 2);
            SubContentStyle.normal.textColor = Color.gray;
        }

        #endregion
    }
}
