/*
 * Stores collider offset and size entries and looks them up by their type string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ObmeRix
{
    [Serializable]
    public class VitalColliderHandler
    {
        public List<VitalColliderData> VitalColliderDatas;

        /// <summary>
        /// Returns the first entry whose TypeString equals typeString exactly, so among duplicates
        /// the earlier one wins. A null or empty list, or no match, gives null.
        /// </summary>
        public VitalColliderData Find(string typeString)
        {
            if (VitalColliderDatas != null)
            {
                if (VitalColliderDatas.Count > 0)
                {
                    for (int i = 0; i < VitalColliderDatas.Count; i++)
                    {
                        if (VitalColliderDatas[i].TypeString == typeString)
                        {
                            return VitalColliderDatas[i];
                        }
                    }
                }
            }
            return null;
        }
    }

    [Serializable]
    public class VitalColliderData
    {
        public string TypeString;

        public Vector2 Offset;

        public Vector2 Size;
    }
}
