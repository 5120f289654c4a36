/*
 * The jog mode for IJogging.Move, where Continuous is 0 and therefore the default value.
 */
namespace Lanvilia.IR.Types
{
	public enum MoveMode
	{
		Continuous,
		Stepping
	}
}
