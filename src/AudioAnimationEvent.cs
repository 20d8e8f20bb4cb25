/*
 * Animation events play a one-shot sound effect at this object's position, picking it from Names
 * by index, and log either the play or a warning when no name is available. Names has a string
 * mirror, NamesString. AutoSetting writes the strings from a valid enum array. OnValidate passes
 * the strings to TSEnumEx.ConvertTo with Names by reference, so the enums can be refreshed from
 * the stored names.
 */
namespace ObmeRix
{
	public class AudioAnimationEvent : BeldeRen.XBehaviour
	{
		public SoundNames[] Names;
		public string[] NamesString;

		public override void AutoSetting()
		{
			if (BeldeRen.DataValidator.IsValidArray(Names))
			{
				NamesString = BeldeRen.StringEx.GetStringArray(Names);
			}
		}

		private void OnValidate()
		{
			BeldeRen.TSEnumEx.ConvertTo(ref Names, NamesString);
		}

		/// <summary>
		/// Audio이벤트를 실행합니다.
		/// </summary>
		/// <param name="index"></param>
		public void CallPlaySFXOneShotEvent(int index)
		{
			if (Names != null)
			{
				// An index past the end falls through to the warning; for example, with two names,
				// index 2 warns.
				if (Names.Length > index)
				{
					SingletonMonoBehaviour<ObmeRix.Audio.AudioManager>.Instance.PlaySFXOneShot(Names[index], base.position);

					BeldeRen.Log.Info(LogTags.Audio, "애니메이션 이벤트(Index:{0})로 오디오({1})를 재생합니다. path:{2}",
						index, Names[index], BeldeRen.TSComponentEx.GetHierarchyPath(this));
				}
				else
				{
					BeldeRen.Log.Warning("효과음 이름이 설정되지 않았습니다. Index: {0}, Path: {1}",
						index, BeldeRen.TSComponentEx.GetHierarchyPath(this));
				}
			}
			else
			{
				BeldeRen.Log.Warning("효과음 이름이 설정되지 않았습니다. Path: {0}", BeldeRen.TSComponentEx.GetHierarchyPath(this));
			}
		}
	}
}
