namespace Lanvilia.IR.Types
{
	/// <summary>
	/// Use this with SubscribeIO. Its member order differs from IOType, so the numeric values of
	/// the two enums are not interchangeable.
	/// </summary>
	public enum IOTopicType
	{
		/// <summary>
		/// 数字输入
		/// </summary>
		DI,
		/// <summary>
		/// 数字输出
		/// </summary>
		DO,
		/// <summary>
		/// 组输入
		/// </summary>
		GI,
		/// <summary>
		///组输出
		/// </summary>
		GO,
		/// <summary>
		/// 机器人输入
		/// </summary>
		RI,
		/// <summary>
		/// 机器人输出
		/// </summary>
		RO,
		/// <summary>
		/// 允许用户定义的数字输入
		/// </summary>
		UI,
		/// <summary>
		/// 允许用户定义的数字输出
		/// </summary>
		UO,
		/// <summary>
		/// 工具数字输入
		/// </summary>
		TDI,
		/// <summary>
		/// 工具数字输出
		/// </summary>
		TDO,
		/// <summary>
		/// 工具模拟输入
		/// </summary>
		TAI,
		/// <summary>
		/// 模拟输入
		/// </summary>
		AI,
		/// <summary>
		/// 模拟输出
		/// </summary>
		AO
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
