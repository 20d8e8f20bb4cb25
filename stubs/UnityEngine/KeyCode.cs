// Stand-in for UnityEngine.KeyCode (Unity engine): the keyboard keys that src reads and the mouse buttons, with
// Unity's numeric values.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        RightBracket = 93,
        BackQuote = 96,
        C = 99,
        D = 100,
        G = 103,
        H = 104,
        K = 107,
        L = 108,
        M = 109,
        P = 112,
        S = 115,
        U = 117,
        F1 = 282,
        F3 = 284,
        F4 = 285,
        RightShift = 303,
        LeftShift = 304,
        LeftControl = 306,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
        Mouse3 = 326,
        Mouse4 = 327,
        Mouse5 = 328,
        Mouse6 = 329,
    }
}
