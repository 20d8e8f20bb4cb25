/*
 * Timeline signal that moves the selected profile to another stage and announces the move with the
 * MOVE_TO_STAGE global event.
 */
using ObmeRix.Data.Game;
using ObmeRix.Stage;
using BeldeRen;
using UnityEngine;


namespace ObmeRix
{
    public class StageSignal : TimelineSignal
    {
        public Milestone.Destinations Destination;
        public StageNames AnotherStageName;
        public string AnotherStageNameString;

        /// <summary>
        /// Copies the enum name into the string field; OnValidate reads that string back, so the
        /// two fields stay in step.
        /// </summary>
        public override void AutoSetting()
        {
            AnotherStageNameString = AnotherStageName.ToString();
        }

        /// <summary>
        /// Unity calls this in the editor when inspector values change. AnotherStageName is passed
        /// by reference, so ConvertTo can set it from the string.
        /// </summary>
        private void OnValidate()
        {
            TSEnumEx.ConvertTo(ref AnotherStageName, AnotherStageNameString, false);
        }

        public void MoveToNextStage()
        {
            VProfile profile = GameApp.GetSelectedProfile();
            if (profile != null)
            {
                // Every branch sets the Run move type first. Only Another passes AnotherStageName;
                // Prev and every other value use the no-argument MoveToNextStage.
                if (Destination == Milestone.Destinations.Prev)
                {
                    profile.Stage.SetMoveType(StageMoveTypes.Run);
                    profile.Stage.MoveToNextStage();
                }
                else if (Destination == Milestone.Destinations.Another)
                {
                    profile.Stage.SetMoveType(StageMoveTypes.Run);
                    profile.Stage.MoveToNextStage(AnotherStageName);
                }
                else
                {
                    profile.Stage.SetMoveType(StageMoveTypes.Run);
                    profile.Stage.MoveToNextStage();
                }

                GlobalEvent.Send(GlobalEventType.MOVE_TO_STAGE);
            }
        }
    }
}
