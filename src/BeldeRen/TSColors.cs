/*
 * Holds the palette as public static readonly Color fields grouped into basic, text, damage and
 * development entries, plus a grade-to-color mapping and a debug dump. GetColor picks a palette
 * entry or an inline color for each grade and then overwrites the alpha. LogAllColors finds the
 * colors by reflection over the public static fields, so a new Color field added to the class
 * shows up in its output with no other change.
 */
using System.Reflection;
using ObmeRix;
using StringBuildUtils;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// The palette shared by the UI texts, rich-text color tags and debug drawing.
    /// </summary>
    public static class TSColors
    {
        #region Basic

        public static readonly Color White = new Color(1f, 1f, 1f, 1f);
        public static readonly Color Gray = new Color(0.6f, 0.6f, 0.6f, 1f);
        public static readonly Color DarkGray = new Color(0.35f, 0.35f, 0.35f, 1f);
        public static readonly Color Red = new Color(0.9f, 0.25f, 0.25f, 1f);
        public static readonly Color Green = new Color(0.3f, 0.8f, 0.3f, 1f);
        public static readonly Color LightGreen = new Color(0.6f, 1f, 0.6f, 1f);
        public static readonly Color Yellow = new Color(1f, 0.9f, 0.3f, 1f);
        public static readonly Color BlueViolet = new Color(0.54f, 0.17f, 0.89f, 1f);

        #endregion

        #region Text

        public static readonly Color Select = new Color(1f, 0.8f, 0.2f, 1f);
        public static readonly Color Disable = new Color(0.45f, 0.45f, 0.45f, 1f);
        public static readonly Color Description = new Color(0.85f, 0.82f, 0.75f, 1f);
        public static readonly Color SubDescription = new Color(0.65f, 0.62f, 0.56f, 1f);
        public static readonly Color Value = new Color(0.45f, 0.85f, 1f, 1f);
        public static readonly Color AdditionalLevel = new Color(0.4f, 0.9f, 0.4f, 1f);
        public static readonly Color ActivateYellow = new Color(1f, 0.85f, 0.35f, 1f);
        public static readonly Color EnterButtonText = new Color(1f, 0.92f, 0.7f, 1f);
        public static readonly Color EquipmentCategory = new Color(0.75f, 0.7f, 0.6f, 1f);

        #endregion

        #region Damage

        public static readonly Color Physical = new Color(1f, 0.55f, 0.3f, 1f);
        public static readonly Color Magical = new Color(0.4f, 0.6f, 1f, 1f);

        #endregion

        #region Develop

        public static readonly Color Dev = new Color(0f, 1f, 1f, 1f);

        #endregion

        #region Grade

        /// <summary>
        /// Normal gray, Magic blue, Rare yellow, Legendary red; any other grade white. alpha
        /// replaces the color's alpha.
        /// </summary>
        public static Color GetColor(this GradeNames grade, float alpha = 1f)
        {
            Color color;
            switch (grade)
            {
                case GradeNames.Normal:
                    color = Gray;
                    break;
                case GradeNames.Magic:
                    // Magic uses an inline color rather than a palette field, so LogAllColors does
                    // not list it.
                    color = new Color(0.35f, 0.55f, 1f, 1f);
                    break;
                case GradeNames.Rare:
                    color = Yellow;
                    break;
                case GradeNames.Legendary:
                    color = Red;
                    break;
                default:
                    // Any grade outside the four cases falls back to white.
                    color = White;
                    break;
            }

            // Color is a struct, so this changes only the local copy and never the shared readonly
            // field; e.g. Red with alpha 0.5 keeps its RGB and gets a of 0.5.
            color.a = alpha;
            return color;
        }

        /// <summary>
        /// Logs every palette entry, its name written in its own color.
        /// </summary>
        public static void LogAllColors()
        {
            // Only public static fields are returned; the check below skips any that are not
            // Color.
            FieldInfo[] fields = typeof(TSColors).GetFields(BindingFlags.Public | BindingFlags.Static);
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i].FieldType != typeof(Color))
                {
                    continue;
                }

                // Static fields are read with a null target.
                Color color = (Color)fields[i].GetValue(null);
                string hex = TSColorEx.ColorToHex(color);
                // The format uses {0} twice, in the tag and after the name, so the hex both colors
                // the name and is printed beside it.
                Log.Info("<color={0}>{1}</color> {0}", hex, fields[i].Name);
            }
        }

        #endregion
    }
}
