namespace Lanvilia.IR.Types
{
    public enum IOTopicType
    {
        BinaryDigital,
        BinaryOutput,
        GroupIn,
        GroupOut,
        RobotToolIO,
        UserTooIO,
        UserAnalogInput,
        UserAnalogOutput,
        RobotDigital,
        UserDigital,
        UserAnalogTool,
        Analog,
        StandardAnalogOutput
    }

    public static class IOTopicTypeExtensions
    {
        /// <summary>
        /// The short code is looked up by ordinal, so adding or reordering enum members without
        /// changing _paths gives wrong codes or an index exception.
        /// </summary>
        public static string GetPath(this IOTopicType state) => _paths[(int)state];
        private static readonly string[] _paths =
        {
            "DI",
            "DO",
            "GI",
            "GO",
            "RI",
            "RO",
            "UI",
            "UO",
            "TDI",
            "TDO",
            "TAI",
            "AI",
            "AO"
        };
    }
}
