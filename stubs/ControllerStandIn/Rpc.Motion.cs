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

        // Jogging, in a manual mode only. {"data1": {"data": 1}, "data2": {"data": [9 directions]}}:
        // 0 holds an axis, 1 moves it forward, 2 backward; a step moves by the joint step, each
        // continuous request (sent every 50 ms) by a tenth of a degree.
        Calls["rpc/motion_control/axis_group/doContinuousManualMove"] = b => Jog(b, Enumerable.Repeat(0.1, 9).ToArray());
        Calls["rpc/motion_control/axis_group/doStepManualMove"] = b => Jog(b, R.JointStep);
        Calls["rpc/motion_control/axis_group/setJointManualStep"] = b => { R.JointStep = Doubles(b["data2"]["data"], 9).ToArray(); return null; };
        Calls["rpc/motion_control/axis_group/setCartesianManualStep"] = b => { R.CartesianStep = (double)b["data2"]["data"]; return null; };
        Calls["rpc/motion_control/axis_group/setOrientationManualStep"] = b => { R.OrientationStep = (double)b["data2"]["data"]; return null; };
    }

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
