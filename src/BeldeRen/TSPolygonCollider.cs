/*
 * Rounds each vertex of the first path of the assigned PolygonCollider2D to RoundDigits digits
 * through TSValueEx.RoundWithDigits and writes the path back. Other paths stay as they are, and a
 * null collider does nothing.
 */
using UnityEngine;

namespace BeldeRen
{
	public class TSPolygonCollider : MonoBehaviour
	{
		public PolygonCollider2D PolygonCollider;
		public int RoundDigits;

		public void AutoGetComponents()
		{
			PolygonCollider = GetComponent<PolygonCollider2D>();
		}

		/// <summary>
		/// RoundDigits의 값에 따라 반올림하여 지정한 자릿수까지 연산합니다.
		/// </summary>
		public void RoundPointsWithDigit()
		{
			if (PolygonCollider != null)
			{
				Vector2[] points = PolygonCollider.GetPath(0);
				for (int j = 0; j < points.Length; j++)
				{
					points[j].x = TSValueEx.RoundWithDigits(points[j].x, RoundDigits);
					points[j].y = TSValueEx.RoundWithDigits(points[j].y, RoundDigits);
				}
				PolygonCollider.SetPath(0, points);
			}
		}
	}
}
