// Stand-in for UnityEngine.BoundsInt (Unity engine): an integer box of grid cells (Tilemap.cellBounds),
// with min/max and the allPositionsWithin walk (x fastest, then y, then z), as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct BoundsInt : IEquatable<BoundsInt>
    {
        private Vector3Int m_Position;
        private Vector3Int m_Size;

        public BoundsInt(Vector3Int position, Vector3Int size)
        {
            m_Position = position;
            m_Size = size;
        }

        /// <summary>
        /// Here these and min, max are read-only and position and size are not exposed; Unity's
        /// BoundsInt lets all of them be set.
        /// </summary>
        public int xMin => Math.Min(m_Position.x, m_Position.x + m_Size.x);
        public int yMin => Math.Min(m_Position.y, m_Position.y + m_Size.y);
        public int zMin => Math.Min(m_Position.z, m_Position.z + m_Size.z);
        public int xMax => Math.Max(m_Position.x, m_Position.x + m_Size.x);
        public int yMax => Math.Max(m_Position.y, m_Position.y + m_Size.y);
        public int zMax => Math.Max(m_Position.z, m_Position.z + m_Size.z);
        public Vector3Int min => new Vector3Int(xMin, yMin, zMin);
        public Vector3Int max => new Vector3Int(xMax, yMax, zMax);

        public PositionEnumerator allPositionsWithin => new PositionEnumerator(min, max);

        public static bool operator ==(BoundsInt a, BoundsInt b) => a.m_Position == b.m_Position && a.m_Size == b.m_Size;
        public static bool operator !=(BoundsInt a, BoundsInt b) => !(a == b);
        public bool Equals(BoundsInt other) => this == other;
        public override bool Equals(object other) => other is BoundsInt b && this == b;
        public override int GetHashCode() => m_Position.GetHashCode() ^ (m_Size.GetHashCode() << 2);
        public override string ToString() => "Position: " + m_Position + ", Size: " + m_Size;

        public struct PositionEnumerator : IEnumerator<Vector3Int>
        {
            private readonly Vector3Int _min;
            private readonly Vector3Int _max;
            private Vector3Int _current;
            private bool _started;

            public PositionEnumerator(Vector3Int min, Vector3Int max)
            {
                _min = min;
                _max = max;
                _current = min;
                _started = false;
            }

            public PositionEnumerator GetEnumerator() => this;

            public bool MoveNext()
            {
                if (_min.x >= _max.x || _min.y >= _max.y || _min.z >= _max.z)
                {
                    return false;
                }
                if (!_started)
                {
                    _started = true;
                    _current = _min;
                    return true;
                }
                _current.x++;
                if (_current.x >= _max.x)
                {
                    _current.x = _min.x;
                    _current.y++;
                    if (_current.y >= _max.y)
                    {
                        _current.y = _min.y;
                        _current.z++;
                        if (_current.z >= _max.z)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }

            public void Reset()
            {
                _started = false;
                _current = _min;
            }

            public Vector3Int Current => _current;
            object IEnumerator.Current => _current;

            public void Dispose()
            {
            }
        }
    }
}
