/*
 * Holds a list of DHInfo entries under the property DH_Info.
 */
using System.Collections.Generic;

namespace Lanvilia.IR.Types.DH
{
    public class Data2
    {
        public List<DHInfo> DH_Info { get; set; }
    }
}
