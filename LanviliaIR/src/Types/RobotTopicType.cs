/*
 * Maps each RobotTopicType value to a publish topic path by using the enum's integer value as the
 * array index. The array order must follow the enum numbering; for example, value 0 gives the
 * joints feedback path. A value outside 0 to 11 throws IndexOutOfRangeException.
 */
namespace Lanvilia.IR.Types
{
    public static class RobotTopicTypeExtensions
    {
        public static string GetPath(this RobotTopicType state) => _paths[(int) state];
        private static readonly string[] _paths =
        {
            "/publish/motion_control/axis_group/feedback/joints",
            "/publish/motion_control/axis_group/feedback/tcp_current_cartesian",
            "/publish/motion_control/axis_group/current_coordinate",
            "/publish/motion_control/axis_group/current_tool",
            "/publish/motion_control/global_vel_ratio",
            "/publish/controller/RunningStatus",
            "/publish/controller/InterpreterStatus",
            "/publish/controller/RobotStatus",
            "/publish/controller/CtrlStatus",
            "/publish/controller/ServoStatus",
            "/publish/motion_control/rc_traj_records_status",
            "/publish/controller/UserOpMode",
        };
    }
}
