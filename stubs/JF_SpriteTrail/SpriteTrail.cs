// Stand-in for JF_SpriteTrail.SpriteTrail (JF Sprite Trail plugin): a component that leaves fading copies of
// a sprite behind a moving object while it is enabled. src only turns it on and off through `enabled`
// (CharacterTrailAnimationEvent); the trail copies are visuals, which the stand-in does not draw. The
// plugin's condition enums live in src/JF_SpriteTrail/TrailExtension.cs.
using UnityEngine;

namespace JF_SpriteTrail
{
    public class SpriteTrail : MonoBehaviour
    {
    }
}
