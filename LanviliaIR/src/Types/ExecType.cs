/*
 * Three execution kinds, valued 0 to 2 in declaration order.
 */
namespace Lanvilia.IR.Types
{
	public enum ExecType
	{
		RUN,
		DO,
		RO
	}
}
