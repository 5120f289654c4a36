/*
 * Tag for the object value in LOAD, UNLOAD and EXEC, with R as 0.
 */
namespace Lanvilia.IR.Types
{
	public enum LoadType
	{
		R,
		SR,
		STRING,
		VALUE
	}
}
