/*
 * Builds a horizontal trigger strip along the bottom of the enclosing stage's polygon bounds. It
 * calls Suicide on the life of any monster whose collider enters the strip. AutoSetting picks the
 * target tag and layer, retags this object and sizes the strip. OnTriggerEnter2D then filters each
 * entering collider by tag, then by layer mask, before asking CharacterManager for the matching
 * monster.
 */
using UnityEngine;
using BeldeRen;

namespace ObmeRix
{
    public class ExecutionArea : BeldeRen.XBehaviour
    {
        public BoxCollider2D TriggerCollider;
        public GameTags TargetTag;
        public LayerMask TargetLayerMask;

        public override void AutoGetComponents()
        {
            TriggerCollider = GetComponent<BoxCollider2D>();
        }

        public override void AutoSetting()
        {
            TargetTag = GameTags.Character;
            // Only the Enemies layer passes the mask check in OnTriggerEnter2D.
            TargetLayerMask = TSLayers.Mask.Enemies;

            gameObject.tag = GameTags.Untagged.ToString();
            gameObject.layer = TSLayers.Detectable;

            SetPositionAndSize();
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (GameTagComparer.CompareTag(collision, GameTags.Character) == false)
            {
                return;
            }

            if (collision.IsInMask(TargetLayerMask) == false)
            {
                return;
            }

            TSCharacter character = CharacterManager.Instance.FindMonster(collision);
            if (character != null)
            {
                character.MyVital.Life.Suicide();
            }
        }

        private void SetPositionAndSize()
        {
            // Sizing is skipped, leaving the collider as it was, when there is no StageSystem
            // parent or bounding shape, or when the shape is not a PolygonCollider2D.
            Stage.StageSystem stageSystem = this.FindFirstParentComponent<Stage.StageSystem>();
            if (stageSystem == null || stageSystem.BoundingShape2D == null)
            {
                return;
            }

            PolygonCollider2D polygon = stageSystem.BoundingShape2D as PolygonCollider2D;
            if (polygon == null)
            {
                return;
            }

            // Each tracker is seeded with the opposite extreme so the first point replaces it.
            // Only the bottom edge matters here, so no maximum y is tracked.
            float maxX = float.MinValue;
            float minX = float.MaxValue;
            float minY = float.MaxValue;

            for (int i = 0; i < polygon.points.Length; i++)
            {
                if (polygon.points[i].x > maxX)
                {
                    maxX = polygon.points[i].x;
                }

                if (polygon.points[i].x < minX)
                {
                    minX = polygon.points[i].x;
                }

                if (polygon.points[i].y < minY)
                {
                    minY = polygon.points[i].y;
                }
            }

            float width = TSValueEx.GetDifference(minX, maxX);
            TriggerCollider.size = new Vector2(width, 3f);
            // Centres the strip between the outermost x values and raises it by 1.5, half of the
            // 3-unit height. For points spanning x -10 to 30 with lowest y -5, this gives (10,
            // -3.5).
            position = new Vector2((minX + maxX) * 0.5f, minY + 1.5f);
        }
    }
}
