/*
 * One DH entry: an integer id and a ParamData holding its numeric values.
 */
namespace Lanvilia.IR.Types.DH
{
    public class DHInfo
    {
        public int id { get; set; }
        public ParamData param { get; set; }
    }
}
