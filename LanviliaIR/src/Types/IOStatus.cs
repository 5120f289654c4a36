/*
 * Five states valued 0 to 4, so default(IOStatus) is ON.
 */
namespace Lanvilia.IR.Types
{
	public enum IOStatus
	{
		ON,
		OFF,
		PULSE,
		PE,
		NE
	}
}
