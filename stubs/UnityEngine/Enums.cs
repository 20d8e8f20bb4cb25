// Stand-in for small UnityEngine enums and UnityException (Unity engine): Space, SendMessageOptions.
using System;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1,
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
