/*
 * Keeps a static wall just outside one edge of the stage's polygon bounding shape. AutoSetting
 * puts the wall on the Platforms layer with a static Rigidbody2D. Unless BlockSetPositionInRange
 * is set, it also moves the wall one unit past the polygon's farthest point in Direction and
 * resizes its box. OnValidate logs an error whenever the box offset is not zero, because the
 * placement assumes the box is centered on the transform.
 */
using ObmeRix.Stage;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    [RequireComponent(typeof(Rigidbody2D))]
    [RequireComponent(typeof(BoxCollider2D))]
    public class Boundary : XBehaviour
    {
        public Directions Direction;
        /// <summary>
        /// When true, AutoSetting leaves the position and box size as authored.
        /// </summary>
        public bool BlockSetPositionInRange;

        private void OnValidate()
        {
            // Logs the hierarchy path so the misplaced collider can be found.
            if (!GetComponent<BoxCollider2D>().offset.IsZero())
            {
                Log.Error("경계 충돌체의 오프셋이 0이 아닙니다. {0} ", this.GetHierarchyPath());
            }
        }

        public override void AutoSetting()
        {
            Layer = TSLayers.Platforms;
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;

            if (!BlockSetPositionInRange)
            {
                SetPositionInRange();
            }
        }

        public override void AutoNaming()
        {
        }

        private void SetPositionInRange()
        {
            // Uses the nearest StageSystem found among the parents; if there is none, or it has no
            // bounding shape, or the shape is not a PolygonCollider2D, nothing is changed.
            StageSystem stageSystem = this.FindFirstParentComponent<StageSystem>();
            if (stageSystem == null || stageSystem.BoundingShape2D == null)
            {
                return;
            }

            PolygonCollider2D poly = stageSystem.BoundingShape2D as PolygonCollider2D;
            if (poly == null)
            {
                return;
            }

            BoxCollider2D box = GetComponent<BoxCollider2D>();
            // The polygon points are read in the polygon's local space and written as this
            // boundary's local coordinate; only the axis facing Direction moves. Any direction
            // other than these four leaves the boundary unchanged.
            switch (Direction)
            {
                case Directions.Right:
                    // Example: with points whose x runs from -10 to 30, Right sets local x to 31
                    // and the box becomes 1 wide and 20 tall.
                    float maxX = float.MinValue;
                    for (var i = 0; i < poly.points.Length; i++)
                    {
                        if (poly.points[i].x > maxX)
                        {
                            maxX = poly.points[i].x;
                        }
                    }
                    localPosition = localPosition.ApplyX(maxX + 1);
                    box.offset = Vector2.zero;
                    box.size = new Vector2(1, 20);
                    break;
                case Directions.Left:
                    float minX = float.MaxValue;
                    for (var i = 0; i < poly.points.Length; i++)
                    {
                        if (poly.points[i].x < minX)
                        {
                            minX = poly.points[i].x;
                        }
                    }
                    localPosition = localPosition.ApplyX(minX - 1);
                    box.offset = Vector2.zero;
                    box.size = new Vector2(1, 20);
                    break;
                case Directions.Up:
                    // Up and Down mirror the horizontal cases on y, with a box 20 wide and 1 tall;
                    // for points whose y runs from -5 to 8, Down sets local y to -6.
                    float maxY = float.MinValue;
                    for (var i = 0; i < poly.points.Length; i++)
                    {
                        if (poly.points[i].y > maxY)
                        {
                            maxY = poly.points[i].y;
                        }
                    }
                    localPosition = localPosition.ApplyY(maxY + 1);
                    box.offset = Vector2.zero;
                    box.size = new Vector2(20, 1);
                    break;
                case Directions.Down:
                    float minY = float.MaxValue;
                    for (var i = 0; i < poly.points.Length; i++)
                    {
                        if (poly.points[i].y < minY)
                        {
                            minY = poly.points[i].y;
                        }
                    }
                    localPosition = localPosition.ApplyY(minY - 1);
                    box.offset = Vector2.zero;
                    box.size = new Vector2(20, 1);
                    break;
            }
        }
    }
}
