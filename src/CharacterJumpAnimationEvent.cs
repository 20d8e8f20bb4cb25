/*
 * An animation event parses a jump type name and drives the parent CharacterJump. TargetPoint
 * calls PointJump, any other type except None goes to JumpStart, and None logs an error. A missing
 * CharacterJump is logged, and the method returns before parsing.
 */
using ObmeRix.Data;
using UnityEngine;

namespace ObmeRix
{
	public class CharacterJumpAnimationEvent : MonoBehaviour
	{
		private CharacterJump _characterJump;

		// 초기화
		protected void Awake()
		{
			_characterJump = BeldeRen.TSComponentEx.FindFirstParentComponent<CharacterJump>(this);
		}

		public void CallJumpAninationEvent(string jumpTypeName)
		{
			if (_characterJump == null)
			{
				BeldeRen.Log.Error("Character Jump Ability를 찾을 수 없습니다. {0}", BeldeRen.TSComponentEx.GetHierarchyPath(this));
				return;
			}

			JumpTypes jumpType = BeldeRen.TSEnumEx.ConvertTo<JumpTypes>(jumpTypeName);
			if (jumpType != JumpTypes.None)
			{
				if (jumpType == JumpTypes.TargetPoint)
				{
					_characterJump.PointJump();
				}
				else
				{
					_characterJump.JumpStart(jumpType);
				}
			}
			else
			{
				BeldeRen.Log.Error("CallJumpAninationEvent 점프 애니메이션({0})을 찾을 수 없습니다.", jumpTypeName);
			}
		}
	}
}
