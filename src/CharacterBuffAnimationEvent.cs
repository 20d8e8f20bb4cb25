/*
 * An animation event parses a buff name and ignores None. It looks up a clone of that buff's data
 * and adds it to the owner at the level the owner's Skill reports for the buff's skill, with the
 * owner as the source. A missing asset is logged as an error.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	public class CharacterBuffAnimationEvent : MonoBehaviour
	{
		/// <summary>
		/// 해당 캐릭터
		/// </summary>
		protected TSCharacter _owner;

		// 초기화
		protected void Awake()
		{
			_owner = BeldeRen.TSComponentEx.FindFirstParentComponent<TSCharacter>(this);
		}

		public void CallBuffAnimationEvent(string buffNameString)
		{
			BuffNames buffName = BeldeRen.DataConverter.ToEnum<BuffNames>(buffNameString, true);
			if (buffName != BuffNames.None)
			{
				var buffData = ObmeRix.Data.ScriptableDataManager.FindBuffClone(buffName);
				if (buffData.IsValid())
				{
					int activeLevel = _owner.Skill.FindLevel(buffData.Skill);
					_owner.Buff.Add(buffData, activeLevel, _owner);
				}
				else
				{
					BeldeRen.Log.Error("애니메이션 버프 이벤트에서 해당 버프({0})의 에셋을 찾을 수 없습니다.", buffName.ToLogString());
				}
			}
		}
	}
}
