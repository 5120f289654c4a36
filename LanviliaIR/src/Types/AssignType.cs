/*
 * Target kinds for IBasScript.AssignValue, numbered from 0 in declaration order.
 */
namespace Lanvilia.IR.Types
{
	public enum AssignType
	{
		R,
		MR,
		PR,
		PR_ELEMENT,
		SR,
		UF,
		TF,
		MH,
		MI,
		DO,
		RO,
		GO,
		AO,
		TAO,
		TDO
	}
}
