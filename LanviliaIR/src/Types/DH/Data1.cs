/*
 * Wraps a single integer value under the property name data.
 */
namespace Lanvilia.IR.Types.DH
{
    public class Data1
    {
        public int data { get; set; }
    }
}
