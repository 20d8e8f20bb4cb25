/*
 * Copies the width, the height or both of a BoxCollider2D into this object's local scale during
 * AutoSetting, using the collider that AutoGetComponents fetched.
 */
namespace ObmeRix
{
    public class SizeToScale : BeldeRen.XBehaviour
    {
        public bool ConvertSizeX;

        public bool ConvertSizeY;

        public UnityEngine.BoxCollider2D boxCollider2D;

        public override void AutoGetComponents()
        {
            boxCollider2D = GetComponent<UnityEngine.BoxCollider2D>();
        }

        public override void AutoSetting()
        {
            // Starting from the current scale keeps z and any unselected axis unchanged; for
            // example, size (2, 3) with only X set turns scale (1, 1, 1) into (2, 1, 1).
            UnityEngine.Vector3 localScale = base.transform.localScale;

            if (ConvertSizeX)
            {
                localScale.x = boxCollider2D.size.x;
            }

            if (ConvertSizeY)
            {
                localScale.y = boxCollider2D.size.y;
            }

            base.transform.localScale = localScale;
        }
    }
}
