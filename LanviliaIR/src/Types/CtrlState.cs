namespace Lanvilia.IR.Types
{
    /// <summary>
    /// 控制器状态
    /// </summary>
    public enum CtrlState
    {
            /// <summary>
            /// 通信错误，数据不合条件
            /// </summary>
            WRONG_DATA = -1,

            /// <summary>
            ///  0,控制柜状态_上电/初始化中。
            /// </summary>
            CTRL_INIT = 0,

            /// <summary>
            /// 1,控制柜状态_已完成初始化，上电，准备就绪。
            /// </summary>
            CTRL_ENGAGED = 1,

            /// <summary>
            /// 2,控制柜状态_急停中。
            /// </summary>
            CTRL_ESTOP = 2,

            /// <summary>
            /// 3,控制柜状态_已下电。
            /// </summary>
            CTRL_TERMINATED = 3,

            /// <summary>
            /// 101,控制柜状态_从任意状态到急停中的状态切换。
            /// </summary>
            CTRL_ANY_TO_ESTOP = 101,

            /// <summary>
            /// 102,控制柜状态_从急停到准备就绪的状态切换。
            /// </summary>
            CTRL_ESTOP_TO_ENGAGED = 102,

            /// <summary>
            /// 103,控制柜状态_急停恢复下电时的状态切换。
            /// </summary>
            CTRL_ESTOP_TO_TERMINATE = 103
    }
}
