using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    ///  메모리 할당을 진행하지 않고 태그상태 값을 확인하는 클래스입니다.
    /// </summary>
    public static class GameTagComparer
    {
        /// <summary>
        /// Compares by the enum member's name, so each GameTags name must exactly match a tag
        /// defined in Unity. Comparing with an undefined tag logs an error.
        /// </summary>
        public static bool CompareTag(this Component component, GameTags gameTag)
        {
            return component.CompareTag(gameTag.ToString());
        }

        public static bool CompareTag(this GameObject component, GameTags gameTag)
        {
            return component.CompareTag(gameTag.ToString());
        }
    }
}
