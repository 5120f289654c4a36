// Part of the controller stand-in (see Controller.cs): the RPC calls on port 5609. Each reply is
// {"statusCode": 1000, "param": {"result": {"error_code": {"data": "<decimal>"}, "data": ...}}},
// "0" meaning success, as Util.CheckRpcResponse reads it.
using Newtonsoft.Json.Linq;

namespace StandIn;

public static partial class Rpc
{
    private static Robot R => Controller.Robot;

    private static readonly Dictionary<string, Func<JObject, object>> Calls = new();

    static Rpc()
    {
        AddControllerCalls();
        AddRegisterCalls();
        AddMotionCalls();
        AddInterpreterCalls();
        AddCoordinateCalls();
        AddPayloadCalls();
        Trajectories.AddCalls(Calls);
    }

    private static void AddControllerCalls() => Add(new()
    {
        ["rpc/controller/getRobotStatus"] = _ => Value(R.RobotState),
        ["rpc/controller/getCtrlStatus"] = _ => Value(R.CtrlState),
        ["rpc/controller/getServoStatus"] = _ => Value(R.ServoState),
        ["rpc/controller/getVersion"] = _ => Value(R.Version),
        ["rpc/motion_control/getAxisGroupInfoList"] = _ => new { info_list = new[] { new { model_name = R.Model } } },
        ["rpc/controller/ledLightSwitch"] = b => { R.LedOn = (bool)Arg(b); return null; },
        ["rpc/motion_control/switchMotorOn"] = _ => { NotInEstop(); R.ServoState = Robot.ServoReady; return null; },
        ["rpc/motion_control/switchMotorOff"] = _ => { R.ServoState = Robot.ServoDisabled; R.RobotState = Robot.RobotIdle; return null; },
        ["rpc/controller/callReset"] = _ => { R.CtrlState = Robot.CtrlEngaged; return null; },
        ["rpc/controller/callEstop"] = _ =>
        {
            R.CtrlState = Robot.CtrlEstop;
            R.ServoState = Robot.ServoDisabled;
            R.RobotState = Robot.RobotIdle;
            R.Raise(AlarmService.EStop);
            return null;
        },
        ["rpc/controller/getSoftOpMode"] = _ => Value(R.SoftOpMode),
        ["rpc/controller/setSoftOpMode"] = b => { R.SoftOpMode = Mode(b); return null; },
        ["rpc/controller/getUserOpMode"] = _ => Value(R.UserOpMode),
        ["rpc/controller/setUserOpMode"] = b => { R.UserOpMode = Mode(b); return null; },
        ["rpc/controller/PCSendHeartbeat"] = _ => { R.LastHeartbeat = DateTime.Now; return null; },
    });

    private static void Add(Dictionary<string, Func<JObject, object>> calls)
    {
        foreach (var call in calls) Calls.Add(call.Key, call.Value);
    }

    public static object Call(string path, JObject body)
    {
        if (!Calls.TryGetValue(path, out var call)) return null;
        long error = 0;
        object data = null;
        try
        {
            data = call(body);
        }
        catch (RpcError e)
        {
            error = e.Code;
        }
        catch (Exception e) when (e is ArgumentException or InvalidCastException or NullReferenceException or FormatException)
        {
            // A body the call cannot read is a rejected command too.
            error = AlarmService.InvalidParameter;
        }
        if (error != 0) R.Raise(error);
        return Controller.Envelope(new { error_code = new { data = error.ToString() }, data = data ?? new { } });
    }

    /// <summary>A single value, as {"data": value}.</summary>
    private static object Value(object value) => new { data = value };

    /// <summary>The one argument of a call, sent as {"data": {"data": value}}.</summary>
    private static JToken Arg(JObject body) => body["data"]["data"];

    private static int Mode(JObject body)
    {
        int mode = (int)Arg(body);
        if (mode < Robot.ModeAuto || mode > Robot.ModeUnlimitedManual) throw new RpcError(AlarmService.InvalidParameter);
        return mode;
    }

    internal static void NotInEstop()
    {
        if (R.CtrlState == Robot.CtrlEstop) throw new RpcError(AlarmService.EStopActive);
    }
}
