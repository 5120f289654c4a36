namespace Lanvilia.IR.Types
{
    using System = global::System;

    public enum RobotType
    {
        UNKNOWN = 0,
        COBOT = 1,
        SCARA = 2,
        PUMA = 3,
    };
}
