// Part of the controller stand-in (see Controller.cs): the program interpreter. It keeps which
// program runs in which thread (0 is the main program) and the BAS script lines it was given.
namespace StandIn;

public static partial class Rpc
{
    private static void AddInterpreterCalls()
    {
        // {"data": {"data": "<program name>"}}: the program must be on the file service.
        Calls["rpc/interpreter/start"] = b =>
        {
            string name = (string)Arg(b);
            NotInEstop();
            if (!R.Files.Keys.Any(f => f.StartsWith($"robot_data/progs/plains/{name}.")) || R.Programs.Any(p => p.Name == name))
                throw new RpcError(AlarmService.NotFound);
            int thread = Enumerable.Range(0, R.Programs.Count + 1).First(id => R.Programs.All(p => p.Thread != id));
            R.Programs.Add(new Robot.Program { Name = name, Thread = thread, State = "running" });
            R.RobotState = Robot.RobotRunning;
            return null;
        };
        // {"data": {"data": <thread id>}}
        Calls["rpc/interpreter/pause"] = b => { Thread(b).State = "paused"; return null; };
        Calls["rpc/interpreter/resume"] = b => { Thread(b).State = "running"; return null; };
        Calls["rpc/interpreter/abort"] = b =>
        {
            R.Programs.Remove(Thread(b));
            if (R.Programs.Count == 0) R.RobotState = Robot.RobotIdle;
            return null;
        };
        Calls["rpc/interpreter/getInterpreterStatus"] = _ => new { interpreter_status = InterpreterStatus() };
        // {"data": {"data": [{"data": "<line>"}, ...]}}
        Calls["rpc/interpreter/execute"] = b =>
        {
            NotInEstop();
            var lines = Arg(b).Select(line => (string)line["data"]).ToList();
            if (lines.LastOrDefault() != "END") throw new RpcError(AlarmService.InvalidParameter);
            R.ScriptLines.Clear();
            R.ScriptLines.AddRange(lines);
            return null;
        };
    }

    /// <summary>The running programs as the interpreter reports them.</summary>
    internal static object[] InterpreterStatus() =>
        R.Programs.Select(p => (object)new { program_name = p.Name, thread_id = p.Thread, status = p.State }).ToArray();

    private static Robot.Program Thread(Newtonsoft.Json.Linq.JObject body) =>
        R.Programs.FirstOrDefault(p => p.Thread == (int)Arg(body)) ?? throw new RpcError(AlarmService.NotFound);
}
