/*
 * A gate that moves the player to NextStageName, or else to the first stage of AreaName, and
 * broadcasts MOVE_TO_STAGE. With UseConditionPrevStage set, it deactivates itself at
 * initialization unless the player arrived from PrevStageName. Its prompt names the destination.
 */
using ObmeRix.Data;
using ObmeRix.Stage;
using BeldeRen;

namespace ObmeRix
{
	public class StageGate : MapObject
	{
		public AreaNames AreaName;
		public StageNames NextStageName;
		public bool UseConditionPrevStage;
		public StageNames PrevStageName;

		public string AreaNameString;
		public string NextStageNameString;
		public string PrevStageNameString;

		public override void AutoSetting()
		{
			if (AreaName != AreaNames.None)
			{
				AreaNameString = AreaName.ToString();
			}

			if (NextStageName != StageNames.None)
			{
				NextStageNameString = NextStageName.ToString();
			}

			if (PrevStageName != StageNames.None)
			{
				PrevStageNameString = PrevStageName.ToString();
			}
		}

		public override void AutoNaming()
		{
		}

		protected override void OnValidate()
		{
			base.OnValidate();
			AreaName.ConvertTo(AreaNameString, false);
			NextStageName.ConvertTo(NextStageNameString, false);
			PrevStageName.ConvertTo(PrevStageNameString, false);
		}

		#region Initialize
		public override void Initialization()
		{
			base.Initialization();

			if (UseConditionPrevStage)
			{
				// For example, with PrevStageName set to stage A and the player arriving from
				// stage B, the gate is deactivated.
				if (ProfileInfo.Stage.PrevStageName != PrevStageName)
				{
					Deactivate();
				}
			}
		}
		#endregion

		#region Operate 
		public override void Operate()
		{
			base.Operate();

			// NextStageName takes priority over AreaName.
			if (NextStageName != StageNames.None)
			{
				ProfileInfo.Stage.MoveToNextStage(NextStageName);
				GlobalEvent.Send(GlobalEventType.MOVE_TO_STAGE);
				return;
			}
			else if (AreaName != AreaNames.None)
			{
				// Index 0 picks the area's first stage; if the lookup yields None, nothing
				// happens.
				StageNames stageName = ProfileInfo.Stage.FindStageName(AreaName, 0);
				if (stageName != StageNames.None)
				{
					ProfileInfo.Stage.MoveToNextStage(stageName);
					GlobalEvent.Send(GlobalEventType.MOVE_TO_STAGE);
				}
			}
		}
		#endregion

		public override string GetInteractionString()
		{
			string promptText = JsonDataManager.FindStringClone("MoveTo");
			string name = string.Empty;

			if (NextStageName != StageNames.None)
			{
				name = NextStageName.GetString();

				// When the stage has no display string of its own, the area from its StageAsset is
				// shown instead.
				if (string.IsNullOrEmpty(name))
				{
					StageAsset stageAsset = ScriptableDataManager.FindStage(NextStageName);
					if (stageAsset.IsValid())
					{
						name = stageAsset.Data.Area.GetString();
					}
				}
			}
			else if (AreaName != AreaNames.None)
			{
				name = AreaName.GetString();
			 }
			// With neither name set, the prompt is formatted with an empty name.
			return string.Format(promptText, name);
		}
	}
}
