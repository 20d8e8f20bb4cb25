using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 자식 트랜스폼들을 지점으로 쓰는 위치 그룹. 순간이동, 강제 이동, 발사체가 이 지점들 중 하나를 목표로 삼습니다.
    /// 켜져 있는 동안 PositionGroupManager에 등록되어 BlinkName, FVName, HitmarkName으로 찾을 수 있습니다.
    /// </summary>
    public class PositionGroup : XBehaviour
    {
        public BlinkNames BlinkName;
        public FVNames FVName;
        public HitmarkNames HitmarkName;

        [Tooltip("지점으로 쓰는 자식 트랜스폼. 비어 있으면 직속 자식들을 씁니다.")]
        public List<Transform> Children = new List<Transform>();

        public override void AutoGetComponents()
        {
            CollectChildren();
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            if (Children == null || Children.Count == 0)
            {
                CollectChildren();
            }

            Singleton<PositionGroupManager>.Instance.Register(this);
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();

            Singleton<PositionGroupManager>.Instance.Unregister(this);
        }

        private void CollectChildren()
        {
            Children = new List<Transform>();
            for (int i = 0; i < transform.childCount; i++)
            {
                Children.Add(transform.GetChild(i));
            }
        }

        /// <summary> index번째 지점의 위치. 범위를 벗어나면 가까운 끝 지점, 지점이 없으면 그룹의 위치입니다. </summary>
        public Vector3 GetChildPosition(int index)
        {
            if (Children == null || Children.Count == 0)
            {
                return position;
            }

            index = Mathf.Clamp(index, 0, Children.Count - 1);
            return Children[index].position;
        }

        /// <summary> referencePosition에서 가장 가까운 지점. 지점이 없으면 그룹의 위치입니다. </summary>
        public Vector3 GetPosition(Vector3 referencePosition)
        {
            if (Children == null || Children.Count == 0)
            {
                return position;
            }

            Vector3 result = Children[0].position;
            float resultDistance = Vector2.Distance(referencePosition, result);
            for (int i = 1; i < Children.Count; i++)
            {
                float distance = Vector2.Distance(referencePosition, Children[i].position);
                if (distance < resultDistance)
                {
                    result = Children[i].position;
                    resultDistance = distance;
                }
            }

            return result;
        }

        /// <summary> 그룹을 targetPosition으로 옮겨, 자식 지점들이 목표 주변에 놓이게 합니다. </summary>
        public void RefreshChildPoint(Vector3 targetPosition)
        {
            position = targetPosition;
        }
    }
}
