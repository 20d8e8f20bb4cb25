/*
 * Monster renderer that can replace the outline color and can tint a chosen renderer with the
 * configured active or deactive color.
 */
using UnityEngine;

namespace ObmeRix
{
    public class MonsterCharacterRenderer : CharacterRenderer
    {
        public bool UseCustomOutlineColor;
        public Color CustomOutlineColor;

        public Color ActiveCharacterRendererColor;
        public Color DeactiveCharacterRendererColor;

        public override void ShowOutline()
        {
            // The custom color is applied before the base call so it is already set when the
            // outline is shown.
            if (UseCustomOutlineColor == true)
            {
                Renderers.SetOutlineColor(CustomOutlineColor);
            }

            base.ShowOutline();
        }

        public void SetCharacterActiveStateRendererColor(int index)
        {
            // An index at or beyond the array length, or a null array, changes nothing.
            if (Renderers != null && Renderers.Length > index)
            {
                Renderers[index].color = ActiveCharacterRendererColor;
            }
        }

        public void SetCharacterDeactiveStateRendererColor(int index)
        {
            if (Renderers != null && Renderers.Length > index)
            {
                Renderers[index].color = DeactiveCharacterRendererColor;
            }
        }
    }
}
