/*
 * Keeps the current cursor state and size multiplier, and turns them into the on-screen cursor
 * image. Each setter except SetInvisible stores its values and then calls RefreshCursor.
 * RefreshCursor finds the image path from "ui_cursor_" plus the lowercased state, loads the
 * texture and passes it on. The private SetCursor scales that texture by bilinear resampling in
 * ResizeTexture and installs it as a software cursor. Hiding the cursor keeps the stored state,
 * and SetVisible re-applies it.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 마우스 커서를 설정하고 이벤트 처리를 담당합니다.
    /// </summary>
    public class CursorManager : Singleton<CursorManager>
    {
        public CursorStates CursorState { get; private set; }
        /// <summary>
        /// Stays 0 until a size is set, but a value below 1 is raised to 1 when the cursor is
        /// applied.
        /// </summary>
        public float SizeMultiplier { get; private set; }

        public void SetVisible()
        {
            Cursor.visible = true;

            Log.Info(LogTags.Cursor, "커서를 보이게 합니다. {0}, {1}", this.CursorState, SizeMultiplier.GetPercentString());

            RefreshCursor();
        }

        public void SetInvisible()
        {
            Cursor.visible = false;

            Log.Info(LogTags.Cursor, "커서를 보이지 않게 합니다. {0}, {1}", this.CursorState, SizeMultiplier.GetPercentString());
        }

        public void SetCursor(CursorStates cursorState)
        {
            this.CursorState = cursorState;

            Log.Info(LogTags.Cursor, "커서 아이콘을 변경합니다. {0}", cursorState);

            RefreshCursor();
        }

        public void SetCursorSize(float sizeMultiplier)
        {
            this.SizeMultiplier = sizeMultiplier;

            Log.Info(LogTags.Cursor, "커서 아이콘의 사이즈를 변경합니다. {0}", sizeMultiplier.GetPercentString());

            RefreshCursor();
        }

        public void SetCursor(CursorStates cursorState, float sizeMultiplier)
        {
            this.CursorState = cursorState;
            this.SizeMultiplier = sizeMultiplier;

            Log.Info(LogTags.Cursor, "커서 아이콘({0})과 사이즈({1})를 변경합니다. ", cursorState, sizeMultiplier.GetPercentString());

            RefreshCursor();
        }

        private void RefreshCursor()
        {
            // If no path is found, nothing is loaded and the cursor already set stays in place.
            string cursorPath = PathManager.FindImagePath(string.Format("ui_cursor_{0}", this.CursorState.ToLowerString()));
            if (!string.IsNullOrEmpty(cursorPath))
            {
                Texture2D cursourTexture = ObmeRix.Resource.ResourcesManager.LoadResource<Texture2D>(cursorPath);
                SetCursor(cursourTexture, SizeMultiplier);
            }
        }

        private void SetCursor(Texture2D cursourTexture, float sizeMultiplier)
        {
            if (cursourTexture != null)
            {
                // The cursor is never drawn smaller than its source image. For example, 0.5
                // becomes 1, while 1.5 on a 32x32 image gives 48x48.
                sizeMultiplier = Mathf.Max(1f, sizeMultiplier);
                Log.Info(LogTags.Cursor, "커서의 이미지({0})와 크기({1})를 설정합니다.", cursourTexture.name, sizeMultiplier.GetPercentString());

                // A new texture is created on every refresh, even when the size has not changed.
                Texture2D cursor = ResizeTexture(cursourTexture, sizeMultiplier);

                // texelSize is one over the width and height, so a 48x48 texture gives about
                // (0.0104, 0.0104).
                Vector2 hotspot = cursor.texelSize * 0.5f;
                // ForceSoftware makes Unity draw the cursor itself rather than handing it to the
                // operating system.
                Cursor.SetCursor(cursor, hotspot, CursorMode.ForceSoftware);
            }
        }

        private Texture2D ResizeTexture(Texture2D sourceTexture, float sizeMultiplier)
        {
            // Sizes are rounded to whole pixels. For example, 32 * 1.25 gives 40, and 20 * 1.3 =
            // 26.
            int newWidth = Mathf.RoundToInt(sourceTexture.width * sizeMultiplier);
            int newHeight = Mathf.RoundToInt(sourceTexture.height * sizeMultiplier);

            Texture2D newTexture = new Texture2D(newWidth, newHeight, TextureFormat.RGBA32, false);
            Color[] pixels = newTexture.GetPixels(0);

            for (int y = 0; y < newHeight; y++)
            {
                for (int x = 0; x < newWidth; x++)
                {
                    // The loop samples at normalized coordinates and writes row by row, matching
                    // the y * width + x layout of the GetPixels array.
                    pixels[(y * newWidth) + x] = sourceTexture.GetPixelBilinear((float)x / newWidth, (float)y / newHeight);
                }
            }

            newTexture.SetPixels(pixels, 0);
            // Apply uploads the changed pixels to the GPU. Without it, the cursor would show the
            // texture's initial contents.
            newTexture.Apply();

            return newTexture;
        }
    }
}
