// Stand-in for TMPro.TMP_Asset (TextMesh Pro): the base of the font and sprite assets.
using UnityEngine;

namespace TMPro
{
    public abstract class TMP_Asset : ScriptableObject
    {
    }
}
