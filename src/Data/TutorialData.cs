/*
 * Describes one tutorial entry whose title, description and video keys arrive as strings and are
 * split into arrays by ParseData. The getters join an entry of those arrays with a fixed prefix.
 * GetTitle and GetDescription then look that key up among StringTutorialData rows and fill in
 * action sprite strings when the row's Arguments asks for them. Descriptions have separate key
 * arrays for keyboard and joystick input.
 */
using System;

using Rewired;

using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// Json 데이터 컨테이너의 한 행(row)
    /// </summary>
    [Serializable]
    public class TutorialData : IData<int>
    {
        public int       ID;
        public TutorialNames Name;
        public string[]  TitleKeys;
        public string[]  KeybordDescKeys;
        public string[]  JoystickDescKeys;
        public string[]  VideoNames;

        public string Title_;
        public string KeyboardDesc_;
        public string JoystickDesc_;
        public string VideoName_;


        /// <summary>
        /// Each array starts with one empty entry, so index 0 passes the length checks below even
        /// before ParseData runs.
        /// </summary>
        public TutorialData()
        {
            TitleKeys = new string[] { string.Empty };
            KeybordDescKeys = new string[] { string.Empty };
            JoystickDescKeys = new string[] { string.Empty };
            VideoNames = new string[] { string.Empty };
        }


        public int GetKey()
        {
            return ID;
        }


        public void ParseData()
        {
            // The key is the tutorial name's integer value, and it replaces any ID read from the
            // row.
            ID = Name.ToInt();
            TitleKeys = DataConverter.ToStringArray(Title_, new string[] { string.Empty });
            KeybordDescKeys = DataConverter.ToStringArray(KeyboardDesc_, new string[] { string.Empty });
            JoystickDescKeys = DataConverter.ToStringArray(JoystickDesc_, new string[] { string.Empty });
            VideoNames = DataConverter.ToStringArray(VideoName_, new string[] { string.Empty });
        }

        public void OnLoadData()
        {

        }

        /// <summary>
        /// Returns an empty string when index is past the array's end, as with index 2 on two
        /// names. A negative index passes the check and throws.
        /// </summary>
        public string GetVideoName(int index)
        {
            if (VideoNames.Length > index)
            {
                return $"video_clip_tutorial_{VideoNames[index]}";
            }

            return string.Empty;
        }

        public string GetTitleKey(int index)
        {
            if (TitleKeys.Length > index)
            {
                return $"Tutorial_Title_{TitleKeys[index]}";
            }

            return string.Empty;
        }

        public string GetTitle(int index)
        {
            if (TitleKeys.Length > index)
            {
                // The lookup key is the same one GetTitleKey builds, so a title key "Move" looks
                // up "Tutorial_Title_Move".
                var data = JsonDataManager.FindStringTutorialData($"Tutorial_Title_{TitleKeys[index]}");
                if (DataValidator.IsValid(data) == true)
                {
                    // One argument fills {0} with Action1's sprite string, and two fill {0} and
                    // {1} with Action1 and Action2. Any other count returns the text unformatted.
                    if (data.Arguments == 1)
                    {
                        return string.Format(data.GetString(), data.Action1.ConvertSpriteString());
                    }
                    else if (data.Arguments == 2)
                    {
                        return string.Format(data.GetString(), data.Action1.ConvertSpriteString(), data.Action2.ConvertSpriteString());
                    }
                    else
                    {
                        return data.GetString();
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Unlike the other getters there is no length check here, so index must be valid for the
        /// chosen key array. Any controller type other than Joystick uses the keyboard keys.
        /// </summary>
        public string GetDescription(int index, ControllerType controllerType)
        {
            string key;
            if (controllerType == ControllerType.Joystick)
            {
                key = $"Tutorial_Desc_{JoystickDescKeys[index]}";
            }
            else
            {
                key = $"Tutorial_Desc_{KeybordDescKeys[index]}";
            }

            // When no valid row matches, the result is an empty string, as in GetTitle.
            var data = JsonDataManager.FindStringTutorialData(key);
            if (DataValidator.IsValid(data) == true)
            {
                if (data.Arguments == 1)
                {
                    return string.Format(data.GetString(), data.Action1.ConvertSpriteString());
                }
                else if (data.Arguments == 2)
                {
                    return string.Format(data.GetString(), data.Action1.ConvertSpriteString(), data.Action2.ConvertSpriteString());
                }
                else
                {
                    return data.GetString();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The arrays are shared with the source, and the raw _ strings are not copied.
        /// </summary>
        public TutorialData Clone()
        {
            var clone = new TutorialData
            {
                ID = ID,
                Name = Name,
                TitleKeys = TitleKeys,
                KeybordDescKeys = KeybordDescKeys,
                JoystickDescKeys = JoystickDescKeys,
                VideoNames = VideoNames,
            };

            return clone;
        }
    }
}
