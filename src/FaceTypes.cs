/*
 * Facing choices: toward or away from a target or destination, or from horizontal input.
 */
namespace ObmeRix
{
	//============================================================================

	public enum FaceTypes
	{
		None,
		FaceTarget,
		UnfaceTarget,
		FaceDestination,
		UnfaceDestination,
		InputHorizontal,
	}
}
