/*
 * Holds a list of doubles under data, used by DHInfo for each entry's values.
 */
using System.Collections.Generic;

namespace Lanvilia.IR.Types.DH
{
    public class ParamData
    {
        public List<double> data { get; set; }
    }
}
