/*
 * Animation events start force-velocity movements on the parent CharacterForceVelocity. The
 * movement is either the ForceVelocityNames entry at a given index or a random entry from
 * RendForceVelocityNames. Each enum array has a string mirror. AutoSetting, compiled only under
 * UNITY_EDITOR, writes the strings from the enums. OnValidate feeds the strings back through
 * TSEnumEx.ConvertTo and logs an error when it returns false. Direction comes from the owner's
 * IsFacingRight, or from the sign of the world x scale when there is no TSCharacter parent.
 */
using System.Diagnostics;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	public class CharacterForceVelocityAnimationEvent : MonoBehaviour
	{
		public FVNames[] ForceVelocityNames;
		public string[] ForceVelocityNamesString;

		public FVNames[] RendForceVelocityNames;
		public string[] RendForceVelocityNamesString;

		private TSCharacter _ownerCharacter;
		/// <summary>
		/// Looked up separately from the owner, so movements can still start without a TSCharacter
		/// parent.
		/// </summary>
		private CharacterForceVelocity _fvAbility;

		// 열거형 이름로 보관하기
		//================================================================
		[Conditional("UNITY_EDITOR")]
		public void AutoSetting()
		{
			// FV
			if (ForceVelocityNames.IsValidArray())
			{
				ForceVelocityNamesString = BeldeRen.StringEx.GetStringArray(ForceVelocityNames);
			}

			if (RendForceVelocityNames.IsValidArray())
			{
				RendForceVelocityNamesString = RendForceVelocityNames.GetStringArray();
			}
		}

		private void OnValidate()
		{
			if (ForceVelocityNamesString.IsValidArray())
			{
				// ConvertTo's false return is what marks a failed update of the enum array.
				if (!TSEnumEx.ConvertTo(ref ForceVelocityNames, ForceVelocityNamesString))
				{
					Log.Error("FV의 이름을 갱신하지 못했습니다. {0}", TSComponentEx.GetHierarchyPath(this));
				}
			}

			if (RendForceVelocityNamesString.IsValidArray())
			{
				if (!TSEnumEx.ConvertTo(ref RendForceVelocityNames, RendForceVelocityNamesString))
				{
					Log.Error("RendFV의 이름을 갱신하지 못했습니다. {0}", TSComponentEx.GetHierarchyPath(this));
				}
			}
		}

		// 초기화
		private void Awake()
		{
			_ownerCharacter = TSComponentEx.FindFirstParentComponent<TSCharacter>(this);
			_fvAbility = TSComponentEx.FindFirstParentComponent<CharacterForceVelocity>(this);
		}

		public void CallMovementAnimationEvent(int index)
		{
			if (_fvAbility == null)
			{
				Log.Error("ForceVelocity를 실행할 수 없습니다. FV를 수행할 Ability를 찾을 수 없습니다. {0}, FV:{1}",
					TSComponentEx.GetHierarchyPath(this), ForceVelocityNames.GetString());
				return;
			}

			// The index must be below the length; with three names, index 3 logs an error and
			// returns.
			if (ForceVelocityNames.Length <= index)
			{
				Log.Error("ForceVelocity를 실행할 수 없습니다. 해당 index를 찾을 수 없습니다. {0}, index:{1}, FV:{2}",
					TSComponentEx.GetHierarchyPath(this), index, ForceVelocityNames.GetString());
				return;
			}

			var fv = ObmeRix.Data.ScriptableDataManager.FindForceVelocity(ForceVelocityNames[index]);
			// A lookup that is not valid is skipped without logging.
			if (fv.IsValid())
			{
				if (_ownerCharacter == null)
				{
					// Without an owner, a positive lossyScale.x counts as facing right, so an
					// object mirrored to -1 moves as facing left.
					_fvAbility.StartForceVelocity(fv, transform.lossyScale.x > 0f, this);
				}
				else
				{
					_fvAbility.StartForceVelocity(fv, _ownerCharacter.IsFacingRight, this);
				}
			}
		}

		/// <summary>
		/// 지정된 ForceVelocityNames 중 하나를 무작위로 선택하여 FV를 적용합니다.
		/// </summary>
		public void CallRendomMovementAnimationEvent()
		{
			if (_fvAbility == null)
			{
				Log.Error("ForceVelocity를 실행할 수 없습니다. FV를 수행할 Ability를 찾을 수 없습니다. {0}, FV:{1}",
					TSComponentEx.GetHierarchyPath(this), ForceVelocityNames.GetString());
				return;
			}

			// Only the random candidate list is required here; ForceVelocityNames is used only in
			// the log text.
			if (!RendForceVelocityNames.IsValidArray())
			{
				Log.Error("ForceVelocity를 실행할 수 없습니다. 후보 FV가 설정되지 않았습니다. {0}",
					TSComponentEx.GetHierarchyPath(this));
				return;
			}

			int randIndex = TSRandomEx.Range(0, RendForceVelocityNames.Length);
			var fv = ObmeRix.Data.ScriptableDataManager.FindForceVelocity(RendForceVelocityNames[randIndex]);
			if (fv.IsValid())
			{
				if (_ownerCharacter == null)
				{
					_fvAbility.StartForceVelocity(fv, transform.lossyScale.x > 0f, this);
				}
				else
				{
					_fvAbility.StartForceVelocity(fv, _ownerCharacter.IsFacingRight, this);
				}
			}
		}
	}
}
