/*
 * Declares the option sets for an FV entry: its type, motion, referenced actor, destination and
 * direction, each opening with None.
 */
namespace ObmeRix {
	//============================================================================

	public enum FVTypes {
		/// <summary>
		/// None takes the value 0, so an unassigned field defaults to it.
		/// </summary>
		None,
		Physics,
		Target,
		TargetJump,
		TargetPoint,
	}

	//============================================================================

	public enum FVMotions {
		None,
		Physics,
		Linear,
		Jump,
	}

	//============================================================================

	public enum FVTargets {
		None,
		Owner,
		Target,
	}

	public enum FVDestinations {
		None,
		Target,
		PositionGroup,
		Direction,
	}

	public enum FVDirections {
		None,
		AttackerFace,
	}
}
