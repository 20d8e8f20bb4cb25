// Stand-in for UnityEngine.Assertions.Assert (Unity engine): a failed assertion logs an Assert message.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition)
        {
            IsTrue(condition, null);
        }

        public static void IsTrue(bool condition, string message)
        {
            if (!condition)
            {
                Debug.LogError("Assertion failure. Value was False" + (message == null ? "" : "\n" + message));
            }
        }
    }
}
