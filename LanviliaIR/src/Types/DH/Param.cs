/*
 * Bundles a Data1 and a Data2, set by the constructor and replaceable afterwards.
 */
namespace Lanvilia.IR.Types.DH
{
    public class Param
    {
        public Data1 data1 { get; set; }
        public Data2 data2 { get; set; }

        public Param(Data1 data1, Data2 data2)
        {
            this.data1 = data1;
            this.data2 = data2;
        }
    }
}
