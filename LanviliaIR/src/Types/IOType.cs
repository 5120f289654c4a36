/*
 * Fourteen IO kinds, valued 0 to 13 in declaration order.
 */
namespace Lanvilia.IR.Types
{
	public enum IOType
	{
		DI,
		DO,
		AI,
		AO,
		RI,
		RO,
		UI,
		UO,
		GI,
		GO,
		TAI,
		TAO,
		TDI,
		TDO
	}
}
