// Part of the controller stand-in (see Controller.cs): the robot's state, kept in memory.
namespace StandIn;

public class Robot
{
    // Enum values as the SDK reads them (Types/IMTypes.cs, Types/CtrlState.cs).
    public const int RobotIdle = 0, RobotRunning = 1;
    public const int CtrlEngaged = 1, CtrlEstop = 2;
    public const int ServoReady = 1, ServoRunning = 2, ServoDisabled = 3;
    public const int ModeAuto = 1, ModeLimitManual = 2, ModeUnlimitedManual = 3;

    public string Model = "IRC5P-C";
    public string Version = "1.5.0";
    public int RobotState = RobotIdle;
    public int CtrlState = CtrlEngaged;
    public int ServoState = ServoReady;
    public int UserOpMode = ModeAuto;
    public int SoftOpMode = ModeAuto;
    public bool LedOn = true;
    public DateTime LastHeartbeat;

    /// <summary>Current joint pose, J1 to J9 in degrees; at J3 = 0 axis three is horizontal.</summary>
    public double[] Joints = { 0, 0, 0, 0, 90, 0, 0, 0, 0 };
    public readonly double[] SoftLimit = { 170, 120, 150, 180, 120, 360 };
    public int CoordinateType;

    /// <summary>DH table: seven links {"id", "param": {"data": [d, a, alpha, offset]}}.</summary>
    public Newtonsoft.Json.Linq.JArray DH = Newtonsoft.Json.Linq.JArray.FromObject(new[]
    {
        new[] { 400.0, 25, -90, 0 }, new[] { 0.0, 455, 0, -90 }, new[] { 0.0, 35, -90, 0 }, new[] { 420.0, 0, 90, 0 },
        new[] { 0.0, 0, -90, 0 }, new[] { 80.0, 0, 0, 0 }, new[] { 0.0, 0, 0, 0 },
    }.Select((link, i) => new { id = i + 1, param = new { data = link } }));

    public Newtonsoft.Json.Linq.JObject DragSet = Newtonsoft.Json.Linq.JObject.FromObject(new
    {
        drag_damping = 50, is_continuous_drag = false,
        drag_restriction_euler = new { data = Enumerable.Repeat(true, 6) }, drag_restriction_joint = new { data = Enumerable.Repeat(true, 9) },
    });
    /// <summary>Payloads by id, each as the JSON object it was written with; 0 is no payload.</summary>
    public readonly Dictionary<int, Newtonsoft.Json.Linq.JObject> Payloads = new();
    public int CurrentPayload;

    /// <summary>The load the robot carries: weight (kg), mass centre (mm), inertia (kg·m²).</summary>
    public readonly double[] MountedLoad = { 2.5, 0, 0, 60, 0.01, 0.01, 0.005 };
    public int IdentifyState;
    public DateTime IdentifyStarted;
    public double[] IdentifyResult;

    public bool DragEnabled, PositionControl;
    public Newtonsoft.Json.Linq.JObject PositionControlParams;
    public double[] JointStep = Enumerable.Repeat(1.0, 9).ToArray();
    public double CartesianStep = 1, OrientationStep = 1;

    /// <summary>Global velocity and acceleration ratios (%), and the current user and tool frame ids.</summary>
    public double VelRatio = 100, AccRatio = 100;
    public int UserFrameId, ToolFrameId;

    /// <summary>The offline trajectory set to run, its points in joint degrees.</summary>
    public List<double[]> Trajectory;
    public bool TrajectoryPrepared;

    /// <summary>R, MR, SR and PR registers by index, each as the JSON object it was written with.</summary>
    public readonly Dictionary<string, Dictionary<int, Newtonsoft.Json.Linq.JObject>> Registers =
        new[] { "r", "mr", "sr", "pr" }.ToDictionary(type => type, _ => new Dictionary<int, Newtonsoft.Json.Linq.JObject>());
    public readonly Dictionary<int, int> HoldingRegisters = new(), InputRegisters = new();

    /// <summary>IO signals by type (SignalType names), bits 1 to 64; index 0 is unused.</summary>
    public readonly Dictionary<string, int[]> Signals = new[] { "DI", "DO", "RI", "RO", "UI", "UO", "TDI", "TDO", "GI", "GO", "TAI" }
        .ToDictionary(type => type, _ => new int[65]);
    public static readonly string[] Outputs = { "DO", "RO", "UO", "TDO", "GO" };

    /// <summary>User and tool frames by id, each as the JSON object it was written with.</summary>
    public readonly Dictionary<int, Newtonsoft.Json.Linq.JObject> UserFrames = new(), ToolFrames = new();

    /// <summary>Files of the file service by path, e.g. "robot_data/progs/plains/p.xml".</summary>
    public readonly Dictionary<string, string> Files = new();

    /// <summary>Programs the interpreter runs, each in its own thread.</summary>
    public readonly List<Program> Programs = new();
    public class Program
    {
        public string Name, State;
        public int Thread;
    }

    /// <summary>The BAS script lines last given to the interpreter.</summary>
    public readonly List<string> ScriptLines = new();

    /// <summary>Active (unreset) alarm codes, oldest first.</summary>
    public readonly List<long> Alarms = new();

    public void Raise(long code)
    {
        if (!Alarms.Contains(code)) Alarms.Add(code);
    }
}

/// <summary>A rejected call: the controller replies with this error code and raises it as an alarm.</summary>
public class RpcError(long code) : Exception($"controller error {code:X}")
{
    public long Code { get; } = code;
}
