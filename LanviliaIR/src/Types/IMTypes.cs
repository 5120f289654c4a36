namespace Lanvilia.IR.Types
{
    /// <summary>
    /// MoveJAbs 类型
    /// </summary>
    public enum MovePoseType
    {
        /// <summary>
        /// PR is the only member, so it holds the value 0 and is also what default(MovePoseType)
        /// yields. An unset field of this type therefore reads as PR, not as "none".
        /// </summary>
        PR
    }

    /// <summary>
    /// Other类型
    /// </summary>
    public enum OtherType
    {
        /// <summary>
        /// Members carry no explicit numbers, so VALUE is 0, STRING 1, IO_STATUS 2 and CURRENT_POSE
        /// 3. Inserting or reordering a member renumbers every later one for any caller that stores
        /// or sends the integer.
        /// </summary>
        VALUE,
        STRING,
        IO_STATUS,
        CURRENT_POSE
    }

    /// <summary>
    /// 参数类型
    /// </summary>
    public enum ParamType
    {
        /// <summary>
        /// OVC and OAC also appear in ParamsType, but at different positions. Here OVC is 0 and OAC
        /// is 1, while in ParamsType they are 2 and 3. Converting between the two enums by integer
        /// cast would therefore mix them up; only the names line up.
        /// </summary>
        OVC,
        OAC,
        /// <summary>
        /// TF and UF here stand for the items themselves. ParamsType uses the separate TF_NO and
        /// UF_NO names, so a name-based mapping between the enums needs an explicit table for these
        /// two.
        /// </summary>
        TF,
        UF,
        /// <summary>
        /// TCS is the last implicit value, 4. The TCSType enum gives its own members explicit
        /// numbers, and those do not line up with this member.
        /// </summary>
        TCS
    }

    /// <summary>
    /// 参数组
    /// </summary>
    public enum ParamsType
    {
        /// <summary>
        /// Implicit numbering runs TF_NO 0, UF_NO 1, OVC 2, OAC 3 and PAYLOAD_NO 4. New members
        /// belong at the end if existing integer values must stay the same.
        /// </summary>
        TF_NO,
        UF_NO,
        OVC,
        OAC,
        PAYLOAD_NO
    }

    /// <summary>
    /// 负载辨识状态
    /// </summary>
    public enum PayloadIdentifyState
    {
        /// <summary>
        /// 负载校验初始状态
        /// </summary>
        PAYLOAD_CHECK_INIT = 0,

        /// <summary>
        /// 负载校验running
        /// </summary>
        PAYLOAD_CHECK_RUNNING,

        /// <summary>
        /// 负载校验成功
        /// </summary>
        PAYLOAD_CHECK_SUCCESS,

        /// <summary>
        /// 负载校验失败
        /// </summary>
        PAYLOAD_CHECK_FAILED,

        /// <summary>
        /// 负载辨识初始状态
        /// </summary>
        PAYLOAD_IDENTIFY_INIT,

        /// <summary>
        /// 负载辨识running
        /// </summary>
        PAYLOAD_IDENTIFY_RUNNING,

        /// <summary>
        /// 负载辨识成功
        /// </summary>
        PAYLOAD_IDENTIFY_SUCCESS,

        /// <summary>
        /// 负载辨识失败
        /// </summary>
        PAYLOAD_IDENTIFY_FAILED,

        /// <summary>
        /// 错误数据, 方法执行失败导致
        /// </summary>
        WRONG_DATA = -1,
    }

    /// <summary>
    /// 数据类型
    /// </summary>
    public enum PoseType
    {
        /// <summary>
        /// 未知
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// 关节类型
        /// </summary>
        Joint = 1,

        /// <summary>
        /// 笛卡尔类型
        /// </summary>
        Cart = 2
    }

    /// <summary>
    /// 注册类型
    /// </summary>
    public enum RegTopicType
    {
        /// <summary>
        /// R寄存器
        /// </summary>
        R,

        /// <summary>
        /// MR寄存器
        /// </summary>
        MR,

        /// <summary>
        /// SR寄存器
        /// </summary>
        SR,

        /// <summary>
        /// PR寄存器
        /// </summary>
        PR
    }

    /// <summary>
    /// 寄存器类型
    /// </summary>
    public enum RegisterType
    {
        /// <summary>
        /// R寄存器
        /// </summary>
        R,

        /// <summary>
        /// SR寄存器
        /// </summary>
        SR,

        /// <summary>
        /// MH寄存器
        /// </summary>
        MH,

        /// <summary>
        /// MI寄存器
        /// </summary>
        MI
    }

    /// <summary>
    /// 机器人状态
    /// </summary>
    public enum RobotState
    {
        /// <summary>
        /// 空闲
        /// </summary>
        ROBOT_IDLE    = 0,

        /// <summary>
        /// 运行
        /// </summary>
        ROBOT_RUNNING = 1,

        /// <summary>
        /// 示教模式
        /// </summary>
        ROBOT_TEACHING = 2,

        /// <summary>
        /// 空闲到运行
        /// </summary>
        ROBOT_IDLE_TO_RUNNING = 101,

        /// <summary>
        /// 空闲到示教模式
        /// </summary>
        ROBOT_IDLE_TO_TEACHING = 102,

        /// <summary>
        /// 运行到空闲
        /// </summary>
        ROBOT_RUNNING_TO_IDLE = 103,

        /// <summary>
        /// 示教模式到空闲
        /// </summary>
        ROBOT_TEACHING_TO_IDLE = 104,

        /// <summary>
        /// 错误数据, 方法执行失败导致
        /// </summary>
        WRONG_DATA = -1,
    }

    /// <summary>
    /// 订阅类型
    /// </summary>
    public enum RobotTopicType
    {
        /// <summary>
        /// 关节坐标
        /// </summary>
        TopicCurrentJoint,

        /// <summary>
        /// 笛卡尔坐标
        /// </summary>
        TopicCurrentCartesian,

        /// <summary>
        /// UFNO
        /// </summary>
        TopicUF,

        /// <summary>
        /// TFNo
        /// </summary>
        TopicTF,

        /// <summary>
        /// 速度
        /// </summary>
        TopicVelocity,

        /// <summary>
        /// 运动状态
        /// </summary>
        TopicRunningStatus,

        /// <summary>
        /// 解析器状态
        /// </summary>
        TopicInterpreterStatus,

        /// <summary>
        /// 机器人状态
        /// </summary>
        TopicRobotStatus,

        /// <summary>
        /// 控制器状态
        /// </summary>
        TopicCtrlStatus,

        /// <summary>
        /// 伺服状态
        /// </summary>
        TopicServoStatus,

        /// <summary>
        /// 示教状态
        /// </summary>
        TopicTrajectoryRecordsStatus,

        /// <summary>
        /// 模式
        /// </summary>
        UserOpMode
    }

    /// <summary>
    /// 伺服状态
    /// </summary>
    public enum ServoState
    {
        /// <summary>
        /// 空闲
        /// </summary>
        SERVO_IDLE = 1,

        /// <summary>
        /// 运行
        /// </summary>
        SERVO_RUNNING = 2,

        /// <summary>
        /// 失能
        /// </summary>
        SERVO_DISABLE = 3,

        /// <summary>
        /// 等待准备
        /// </summary>
        SERVO_WAIT_READY = 4,

        /// <summary>
        /// 等待失能
        /// </summary>
        SERVO_WAIT_DOWN = 5,

        /// <summary>
        /// 初始化结束
        /// </summary>
        SERVO_INIT = 10,

        /// <summary>
        /// 错误数据, 方法执行失败导致
        /// </summary>
        WRONG_DATA = -1,
    }

    /// <summary>
    /// 信号类型
    /// </summary>
    public enum SignalType
    {
        /// <summary>
        /// 数字量输入
        /// </summary>
        DI = 0,

        /// <summary>
        /// 数字量输出
        /// </summary>
        DO = 1,

        /// <summary>
        /// 机器人IO数字量输入
        /// </summary>
        RI = 2,

        /// <summary>
        /// 机器人IO数字量输出
        /// </summary>
        RO = 3,

        /// <summary>
        /// 控制柜IO数字量输入
        /// </summary>
        UI = 4,

        /// <summary>
        /// 控制柜IO数字量输出
        /// </summary>
        UO = 5,

        /// <summary>
        /// 外部扩展IO 输入
        /// </summary>
        TDI = 6,

        /// <summary>
        /// 外部扩展IO 输出
        /// </summary>
        TDO = 7,

        /// <summary>
        /// 组模式时IO 输入
        /// </summary>
        GI = 8,

        /// <summary>
        /// 组模式时IO 输出
        /// </summary>
        GO = 9,

        /// <summary>
        /// 虚拟IO 输出
        /// </summary>
        TAI = 10,
    }

    /// <summary>
    /// 平滑类型
    /// </summary>
    public enum SmoothType
    {
        /// <summary>
        /// 精确运动
        /// </summary>
        FINE = 0,

        /// <summary>
        /// 同步过渡
        /// </summary>
        SD = 1,
    }

    /// <summary>
    /// 速度类型
    /// </summary>
    public enum SpeedType
    {
        /// <summary>
        /// MR is 0 and is the default, so an uninitialised SpeedType selects MR rather than VALUE.
        /// </summary>
        MR,
        /// <summary>
        /// VALUE is 1 here, but ValuesType.VALUE and OtherType.VALUE are both 0. Shared names
        /// across these enums do not mean shared numbers.
        /// </summary>
        VALUE
    }

    /// <summary>
    /// STR类型
    /// </summary>
    public enum StrType
    {
        /// <summary>
        /// STRING is 0 here, while OtherType.STRING is 1. SR is the register alternative to a
        /// literal, in the same pattern as MR in SpeedType and R in ValuesType.
        /// </summary>
        STRING,
        /// <summary>
        /// SR is 1. RegTopicType and RegisterType also have an SR member, each with its own value
        /// (2 and 1), so these enums cannot be swapped by cast.
        /// </summary>
        SR
    }

    /// <summary>
    /// 坐标系类型
    /// </summary>
    public enum TCSType
    {
        /// <summary>
        /// 关节坐标系
        /// </summary>
        JOINT  = 0,
        /// <summary>
        /// 基坐标系
        /// </summary>
        BASE = 1,
        /// <summary>
        /// 世界坐标系
        /// </summary>
        WORLD = 2,
        /// <summary>
        /// 用户坐标系
        /// </summary>
        USER = 3,
        /// <summary>
        /// 工具坐标系
        /// </summary>
        TOOL = 4,
        /// <summary>
        /// 关节坐标下的用户坐标系
        /// </summary>
        RTCP_USER = 5,
        /// <summary>
        /// 用户坐标下的工具坐标系
        /// </summary>
        RTCP_TOOL = 6,
        /// <summary>
        /// 错误类型
        /// </summary>
        WRONG_TYPE = -1,
    }

    /// <summary>
    /// 轨迹对象
    /// </summary>
    public enum TrajType
    {
        /// <summary>
        /// 未知轨迹对象
        /// </summary>
        MOVE_UNKNOWN  = -1,

        /// <summary>
        /// 关节轨迹对象
        /// </summary>
        MOVE_JOINT    =  1,

        /// <summary>
        /// 笛卡尔轨迹对象
        /// </summary>
        MOVE_LINE     =  2,
    }

    /// <summary>
    /// 变换检测状态
    /// </summary>
    public enum TransformState
    {
        /// <summary>
        /// 变异检测开始
        /// </summary>
        TRANSFORM_START = 0,

        /// <summary>
        /// 变异检测开始执行中
        /// </summary>
        TRANSFORM_RUNNING,

        /// <summary>
        /// 变异检测开始执行成功
        /// </summary>
        TRANSFORM_SUCCESS,

        /// <summary>
        /// 变异检测开始执行失败
        /// </summary>
        TRANSFORM_FAILED,

        /// <summary>
        /// 符合条件数据不足，未找到一个合适位置，开始位置不符合转换条件
        /// </summary>
        TRANSFORM_NOT_FOUND,

        /// <summary>
        /// 未知
        /// </summary>
        TRANSFORM_UNKNOWN = -1,
    }

    /// <summary>
    /// 用户模式
    /// </summary>
    public enum UserOpMode
    {
        /// <summary>
        /// 未知
        /// </summary>
        NONE = 0,

        /// <summary>
        /// 自动模式
        /// </summary>
        AUTO = 1,

        /// <summary>
        /// 手动限速
        /// </summary>
        LIMIT_MANUAL = 2,

        /// <summary>
        /// 手动不限速
        /// </summary>
        UNLIMITED_MANUAL = 3,
    }

    /// <summary>
    /// 数值类型
    /// </summary>
    public enum ValuesType
    {
        /// <summary>
        /// VALUE is 0 and so is the default, meaning an uninitialised ValuesType picks a literal
        /// value over the R register.
        /// </summary>
        VALUE,
        /// <summary>
        /// R is 1. It is also 0 in both RegTopicType and RegisterType, so only the member name is
        /// shared with those enums, not the number.
        /// </summary>
        R
    }
}
