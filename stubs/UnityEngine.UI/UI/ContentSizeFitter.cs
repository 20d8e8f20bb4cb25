// Stand-in for UnityEngine.UI.ContentSizeFitter (Unity UI package): sizes its own rect to its layout
// content in the fit mode set per axis. Nothing sets a fit mode here, so both axes stay Unconstrained
// and the fitter leaves its rect as it is.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour
    {
    }
}
