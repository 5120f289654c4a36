/*
 * Operators for IF, WHILE, WAIT and similar methods, where EQ is the default and has value 2.
 */
namespace Lanvilia.IR.Types
{
	public enum BooleanOperator
	{
		AND,
		OR,
		EQ,
		NE,
		GT,
		GE,
		LT,
		LE
	}
}
