/*
 * Jogs one axis by MoveMode with an optional step length and angle, moves several axes at once, or
 * stops.
 */
using Lanvilia.IR.Types;

namespace Lanvilia.IR.Jogging
{
	public interface IJogging
	{
		StatusCode Move(int ajNum, MoveMode moveMode, double stepLength = 0.0, double stepAngle = 0.0);
		StatusCode MultiMove(int[] ajNums);
		void Stop();
	}
}
