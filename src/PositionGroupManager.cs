/*
 * Keeps the enabled position groups in registration order, with no duplicates, and answers lookups
 * by blink, FV or hitmark name with the first group that matches. A None name returns null without
 * searching, and each lookup first prunes groups that have been destroyed.
 */
using System.Collections.Generic;

namespace ObmeRix
{
    /// <summary>
    /// 켜져 있는 위치 그룹(PositionGroup)의 목록. 순간이동, 강제 이동, 히트마크 이름으로 그룹을 찾습니다.
    /// 같은 이름의 그룹이 여럿이면 먼저 등록된 그룹을 돌려줍니다.
    /// </summary>
    public class PositionGroupManager : Singleton<PositionGroupManager>
    {
        private readonly List<PositionGroup> _groups = new List<PositionGroup>();

        public void Register(PositionGroup group)
        {
            // A group registered again, such as on re-enable, is not listed twice, so Find order
            // stays that of its first registration.
            if (group != null && !_groups.Contains(group))
            {
                _groups.Add(group);
            }
        }

        public void Unregister(PositionGroup group)
        {
            // Removing a group that is not listed does nothing.
            _groups.Remove(group);
        }

        public PositionGroup Find(BlinkNames blinkName)
        {
            if (blinkName == BlinkNames.None)
            {
                return null;
            }

            // Unity's equality makes a destroyed group equal null, so such entries are dropped
            // before the name test reads their fields.
            _groups.RemoveAll(group => group == null);
            return _groups.Find(group => group.BlinkName == blinkName);
        }

        public PositionGroup Find(FVNames fvName)
        {
            if (fvName == FVNames.None)
            {
                return null;
            }

            _groups.RemoveAll(group => group == null);
            return _groups.Find(group => group.FVName == fvName);
        }

        public PositionGroup Find(HitmarkNames hitmarkName)
        {
            if (hitmarkName == HitmarkNames.None)
            {
                return null;
            }

            _groups.RemoveAll(group => group == null);
            return _groups.Find(group => group.HitmarkName == hitmarkName);
        }
    }
}
