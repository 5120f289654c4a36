// Part of the controller stand-in (see Controller.cs): motion. The stand-in holds the current
// joint pose. It has no real kinematics: its joint/Cartesian conversion is a simple invertible
// mapping of its own, X, Y, Z = 10 x J1, J2, J3 (mm) and C, B, A = J4, J5, J6 (degrees), so that
// converting one way and back gives the input.
using Newtonsoft.Json.Linq;

namespace StandIn;

public static partial class Rpc
{
    public static double[] ToCart(IList<double> joint) => new[] { joint[0] * 10, joint[1] * 10, joint[2] * 10, joint[3], joint[4], joint[5] };

    public static double[] ToJoint(IList<double> cart) => new[] { cart[0] / 10, cart[1] / 10, cart[2] / 10, cart[3], cart[4], cart[5], 0, 0, 0 };

    private static readonly object Posture = new { wrist_flip = 1, arm_up_down = 1, arm_back_front = 1, arm_left_right = 1, turn_cycle = new { data = new int[9] } };

    private static void AddMotionCalls()
    {
        // {"data1": {"data": 1}, "data2": {"uf_id", "tf_id", "pose_and_posture": {"pose": {"data": [6]}, "posture"}}}
        Calls["rpc/motion_control/axis_group/convertCartToJoint"] = b => Value(ToJoint(Doubles(b["data2"]["pose_and_posture"]["pose"]["data"], 6)));
        // {"data1": {"data": [1, tf, uf]}, "data2": {"data": [9 joints]}}
        Calls["rpc/motion_control/axis_group/convertJointToCart"] = b => new { pose = new { data = ToCart(Doubles(b["data2"]["data"], 6)) }, posture = Posture };

        // {"data1": {"data": [1, 2, 0, 0]}, "data2": {"data": [6 Cartesian values]}}
        Calls["rpc/motion_control/axis_group/convertCartToJointSimple"] = b => Value(ToJoint(Doubles(b["data2"]["data"], 6)));
        Calls["rpc/motion_control/axis_group/getJointsFeedBack"] = _ => Value(R.Joints);

        // {"params": {"motion_type": 1 joint | 2 line | 3 circle, "vel", "acc", "targets": [...]}}: the robot
        // ends at the last target, given as joints (coord_type 1) or a Cartesian pose (2).
        Calls["rpc/motion_control/axis_group/autoMove"] = b =>
        {
            NotInEstop();
            if (R.ServoState != Robot.ServoReady) throw new RpcError(AlarmService.WrongMode);
            var target = b["params"]["targets"].Last();
            double[] joints = (int)target["coord_type"] == 2
                ? ToJoint(Doubles(target["pose"]["pose"]["data"], 6))
                : Doubles(target["joint"]["data"], 6).Concat(new double[3]).Take(9).ToArray();
            for (int axis = 0; axis < 6; axis++)
                if (joints[axis] < -R.SoftLimit[axis] || joints[axis] > R.SoftLimit[axis]) throw new RpcError(AlarmService.InvalidParameter);
            R.Joints = joints;
            return null;
        };
        Calls["rpc/motion_control/axis_group/getUserSoftLimitWithUnit"] = _ => new
        {
            negative_list = R.SoftLimit.Select(limit => new { data = -limit }),
            positive_list = R.SoftLimit.Select(limit => new { data = limit }),
        };

        // Ratios {"data": {"data": value}}, 0 to 100; frames and the coordinate type {"data": {"data": [1, value]}}.
        Calls["rpc/motion_control/setGlobalVelRatio"] = b => { R.VelRatio = Ratio(b); return null; };
        Calls["rpc/motion_control/getGlobalVelRatio"] = _ => Value(R.VelRatio);
        Calls["rpc/motion_control/setGlobalAccRatio"] = b => { R.AccRatio = Ratio(b); return null; };
        Calls["rpc/motion_control/getGlobalAccRatio"] = _ => Value(R.AccRatio);
        Calls["rpc/motion_control/axis_group/setTool"] = b => { R.ToolFrameId = Second(b, 15); return null; };
        Calls["rpc/motion_control/axis_group/getTool"] = _ => Value(R.ToolFrameId);
        Calls["rpc/motion_control/axis_group/setUserCoordId"] = b => { R.UserFrameId = Second(b, 15); return null; };
        Calls["rpc/motion_control/axis_group/getUserCoordId"] = _ => Value(R.UserFrameId);
        Calls["rpc/motion_control/axis_group/setCoordinate"] = b => { R.CoordinateType = Second(b, 4); return null; };
        Calls["rpc/motion_control/axis_group/getCoordinate"] = _ => Value(R.CoordinateType);

        // DH parameters: {"DH_Info": [{"id", "param": {"data": [d, a, alpha, offset]}}, ...]}.
        Calls["rpc/param_manager/getDH"] = _ => new { DH_Info = R.DH };
        Calls["rpc/param_manager/setDH"] = b =>
        {
            var dh = (JArray)b["data2"]["DH_Info"];
            if (dh.Count != R.DH.Count || dh.Any(link => link["param"]["data"].Count() != 4)) throw new RpcError(AlarmService.InvalidParameter);
            R.DH = dh;
            return null;
        };

        // Hand guiding: settings are {"data": {"drag_damping", "is_continuous_drag", ...}}.
        Calls["rpc/controller/getDragSet"] = _ => R.DragSet;
        Calls["rpc/controller/dragSet"] = b => { R.DragSet = (JObject)b["data"]; return null; };
        Calls["rpc/controller/dragState"] = b => { R.DragEnabled = (bool)Arg(b); return null; };

        // Position (trajectory) control.
        Calls["rpc/motion_control/axis_group/enterTrajectoryControl"] = _ =>
        {
            NotInEstop();
            R.PositionControl = true;
            return null;
        };
        Calls["rpc/motion_control/axis_group/exitTrajectory"] = _ =>
        {
            if (!R.PositionControl) throw new RpcError(AlarmService.WrongMode);
            R.PositionControl = false;
            return null;
        };
        Calls["rpc/motion_control/axis_group/setPositionTrajectoryParams"] = b => { R.PositionControlParams = (JObject)b["data"]; return null; };

        // Jogging, in a manual mode only. {"data1": {"data": 1}, "data2": {"data": [9 directions]}}:
        // 0 holds an axis, 1 moves it forward, 2 backward; a step moves by the joint step, each
        // continuous request (sent every 50 ms) by a tenth of a degree.
        Calls["rpc/motion_control/axis_group/doContinuousManualMove"] = b => Jog(b, Enumerable.Repeat(0.1, 9).ToArray());
        Calls["rpc/motion_control/axis_group/doStepManualMove"] = b => Jog(b, R.JointStep);
        Calls["rpc/motion_control/axis_group/setJointManualStep"] = b => { R.JointStep = Doubles(b["data2"]["data"], 9).ToArray(); return null; };
        Calls["rpc/motion_control/axis_group/setCartesianManualStep"] = b => { R.CartesianStep = (double)b["data2"]["data"]; return null; };
        Calls["rpc/motion_control/axis_group/setOrientationManualStep"] = b => { R.OrientationStep = (double)b["data2"]["data"]; return null; };
    }

    private static double Ratio(JObject body) => (double)Arg(body) is >= 0 and <= 100 ? (double)Arg(body) : throw new RpcError(AlarmService.InvalidParameter);

    private static int Second(JObject body, int max) => (int)Arg(body)[1] is var value && value >= 0 && value <= max ? value : throw new RpcError(AlarmService.InvalidParameter);

    private static object Jog(JObject body, double[] step)
    {
        if (R.UserOpMode != Robot.ModeLimitManual && R.UserOpMode != Robot.ModeUnlimitedManual) throw new RpcError(AlarmService.WrongMode);
        NotInEstop();
        var directions = body["data2"]["data"].ToObject<int[]>();
        for (int axis = 0; axis < 9 && axis < directions.Length; axis++)
            R.Joints[axis] += directions[axis] switch { 1 => step[axis], 2 => -step[axis], _ => 0 };
        return null;
    }

    private static List<double> Doubles(JToken values, int count)
    {
        var list = values.ToObject<List<double>>();
        return list.Count >= count ? list : throw new RpcError(AlarmService.InvalidParameter);
    }
}
