/*
 * Result codes, each carrying a Chinese message in a Description attribute that can be read
 * through reflection.
 */
using System.ComponentModel;
namespace Lanvilia.IR
{
    /// <summary>
    /// OK is the only zero value and every other member is negative. No member uses -2 or -22, so
    /// casting those integers gives an undefined value.
    /// </summary>
    public enum ErrorCode
    {
        [Description("执行成功")]
        OK = 0,

        [Description("版本不兼容")]
        INCOMPATIBLE_VERSION = -1,

        [Description("连接超时")]
        TIMEOUT = -3,

        [Description("接口未实现")]
        INTERFACE_NOT_IMPLEMENTED = -4,

        [Description("索引越界")]
        INDEX_OUT_OF_RANGE = -5,

        [Description("不支持的文件类型")]
        UNSUPPORTED_FILE_TYPE = -6,

        [Description("不支持的机器人参数")]
        UNSUPPORTED_PARAMETER = -7,

        [Description("不支持的IO信号类型")]
        UNSUPPORTED_SIGNALTYPE = -8,

        [Description("找不到程序")]
        PROGRAM_NOT_FOUND = -9,

        [Description("找不到程序位姿信息")]
        PROGRAM_POSE_NOT_FOUND = -10,

        [Description("更新程序位姿信息失败")]
        WRITE_PROGRAM_FAILED = -11,

        [Description("访问报警服务获取报警码失败")]
        GET_ALARM_CODE_FAILED = -12,

        [Description("控制器返回错误的点位信息")]
        WRONG_POSITION_INFO = -13,

        [Description("不支持的运动类型")]
        UNSUPPORTED_TRA_TYPE = -14,

        [Description("文件或文件夹未找到")]
        FILE_NOT_FOUND = -15,

        [Description("文件已存在")]
        FILE_ALREADY_EXIST = -16,

        [Description("根据报警码获取报警信息失败")]
        GET_ALARM_DESC_FAILED = -17,

        [Description("重置报警信息失败")]
        RESET_ALARM_ERRORS_FAILED = -18,

        [Description("获取所有报警信息失败")]
        GET_ALL_ALARMS_FAILED = -19,

        [Description("接收的数据格式有误")]
        WRONG_DATA_FORMAT = -20,

        [Description("初始化连接失败，请检查ip地址或控制柜服务！")]
        CONNECT_FAILED = -21,

        [Description("位姿序号重复")]
        POSE_INDEX_DUPLICATED = -23,

        /// <summary>
        /// CONTROLLER_ERROR and OTHER_REASON sit apart from the -1 to -23 block, at -254 and -255.
        /// </summary>
        [Description("控制器错误，请联系开发人员")]
        CONTROLLER_ERROR = -254,

        [Description("其他原因")]
        OTHER_REASON = -255
    }
}
