// Part of the controller stand-in (see Controller.cs): offline trajectories. The transform on port
// 5606 reads a CSV from robot_tmp (one point a line, six joint values in degrees) and writes the
// trajectory file {"points": [[...], ...]} beside the trajectory programs; it reports
// TRANSFORM_RUNNING for its first second, then TRANSFORM_SUCCESS or TRANSFORM_FAILED. The RPCs on
// 5609 set, prepare (move to the first point) and run a trajectory file, moving the joint pose
// through its points.
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace StandIn;

public static class Trajectories
{
    private const int Running = 1, Success = 2, Failed = 3;
    private const string Directory = "robot_data/progs/trajectory/";

    /// <summary>Transforms by CSV name and by trajectory name: when each started and how it ends.</summary>
    private static readonly Dictionary<string, (DateTime Started, int Outcome)> Transforms = new();

    public static object Web(string path, IQueryCollection query)
    {
        string name = query["file_name"];
        if (path == "lanvilia_sdk/transform_trajectory")
        {
            if (!Controller.Robot.Files.TryGetValue("robot_data/progs/robot_tmp/" + name, out var csv))
                return Controller.Envelope("file not found: " + name, 1002);
            string output = Path.ChangeExtension(name, ".trajectory");
            var points = Parse(csv);
            if (points != null) Controller.Robot.Files[Directory + output] = new JObject { ["points"] = JArray.FromObject(points) }.ToString();
            Transforms[name] = Transforms[output] = (DateTime.Now, points == null ? Failed : Success);
            return Controller.Envelope("/root/" + Directory + output);
        }
        if (path == "lanvilia_sdk/check_trajectory_transform")
        {
            if (!Transforms.TryGetValue(name, out var transform)) return Controller.Envelope("no transform of " + name, 1002);
            return Controller.Envelope(DateTime.Now - transform.Started < TimeSpan.FromSeconds(1) ? Running : transform.Outcome);
        }
        return null;
    }

    public static void AddCalls(Dictionary<string, Func<JObject, object>> calls)
    {
        Robot r = Controller.Robot;
        // {"setOfflineTrajectoryFile": {"path": "<name>.trajectory"}}
        calls["rpc/motion_control/axis_group/setOfflineTrajectoryFile"] = b =>
        {
            string file = Directory + Path.GetFileName((string)b["setOfflineTrajectoryFile"]["path"]);
            if (!r.Files.TryGetValue(file, out var content)) throw new RpcError(AlarmService.NotFound);
            r.Trajectory = JObject.Parse(content)["points"].ToObject<List<double[]>>();
            r.TrajectoryPrepared = false;
            return null;
        };
        calls["rpc/motion_control/axis_group/PrepareOfflineTrajectory"] = _ =>
        {
            if (r.Trajectory == null) throw new RpcError(AlarmService.NotFound);
            Ready(r);
            Array.Copy(r.Trajectory[0], r.Joints, 6);
            r.TrajectoryPrepared = true;
            return null;
        };
        calls["rpc/motion_control/axis_group/moveOfflineTrajectory"] = _ =>
        {
            if (!r.TrajectoryPrepared) throw new RpcError(AlarmService.NotFound);
            if (r.UserOpMode != Robot.ModeAuto) throw new RpcError(AlarmService.WrongMode);
            Ready(r);
            r.TrajectoryPrepared = false;
            r.RobotState = Robot.RobotRunning;
            r.ServoState = Robot.ServoRunning;
            var points = r.Trajectory;
            Task.Run(async () =>
            {
                foreach (var point in points)
                {
                    await Task.Delay(100);
                    lock (r) Array.Copy(point, r.Joints, 6);
                }
                lock (r)
                {
                    r.RobotState = Robot.RobotIdle;
                    r.ServoState = Robot.ServoReady;
                }
            });
            return null;
        };
    }

    private static void Ready(Robot r)
    {
        Rpc.NotInEstop();
        if (r.ServoState != Robot.ServoReady || r.RobotState != Robot.RobotIdle) throw new RpcError(AlarmService.WrongMode);
    }

    private static List<double[]> Parse(string csv)
    {
        var points = new List<double[]>();
        foreach (string line in csv.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            var values = line.Split(',').Select(v => double.TryParse(v, System.Globalization.CultureInfo.InvariantCulture, out double d) ? d : double.NaN).ToArray();
            if (values.Length != 6 || values.Any(double.IsNaN)) return null;
            points.Add(values);
        }
        return points.Count > 0 ? points : null;
    }
}
