extern alias Basic;
using Lanvilia.IR;
using Lanvilia.IR.Types;
using StandIn;
using Xunit;
using Jobs = Basic;

/// <summary>002_part: basic control jobs, and the Arm rules they rest on.</summary>
public class BasicControlTests : StandInTest
{
    public BasicControlTests()
    {
        Robot.CtrlState = StandIn.Robot.CtrlEngaged;
        // This is the version the GetVersion row expects to see printed; the version fact below
        // overrides it.
        Robot.Version = "1.5.0";
    }

    [Theory]
    [InlineData("Connect", "Connected: True")]
    [InlineData("GetArmModelInfo", "\nModel: IRC5P-C")]
    [InlineData("GetRobotState", "RobotState: ROBOT_IDLE")]
    [InlineData("GetCtrlState", "CtrlState: CTRL_ENGAGED")]
    [InlineData("GetServoState", "ServoState: SERVO_DISABLE")]
    [InlineData("GetVersion", "Version: 1.5.0")]
    public void ReadJobsPrintTheControllersValues(string job, string printed)
    {
        // The servo state is set here so the GetServoState row reads a known value whatever an
        // earlier fact left behind.
        Robot.ServoState = StandIn.Robot.ServoDisabled;
        // The discard arm catches GetVersion, and any name not listed would run GetVersion as
        // well.
        Func<string, bool, StatusCode> run = job switch
        {
            "Connect" => Jobs::Connect.Run,
            "GetArmModelInfo" => Jobs::GetArmModelInfo.Run,
            "GetRobotState" => Jobs::GetRobotState.Run,
            "GetCtrlState" => Jobs::GetCtrlState.Run,
            "GetServoState" => Jobs::GetServoState.Run,
            _ => Jobs::GetVersion.Run,
        };
        var (status, output) = Run(() => run(IP, false));
        Assert.Same(StatusCode.OK, status);
        Assert.Contains(printed, output);
    }

    [Fact]
    public void SwitchLedLightEndsWithTheLightOn()
    {
        // Starting from off means the assert only passes if the job leaves the light switched on.
        Robot.LedOn = false;
        Assert.Same(StatusCode.OK, Run(() => Jobs::SwitchLedLight.Run(IP, false)).Status);
        Assert.True(Robot.LedOn);
    }

    [Fact]
    public void ServoOperationResetsAndSwitchesTheServoOn()
    {
        Robot.CtrlState = StandIn.Robot.CtrlEstop;
        Robot.ServoState = StandIn.Robot.ServoDisabled;
        Assert.Same(StatusCode.OK, Run(() => Jobs::ServoOperation.Run(IP, false)).Status);
        Assert.Equal(StandIn.Robot.CtrlEngaged, Robot.CtrlState);
        Assert.Equal(StandIn.Robot.ServoReady, Robot.ServoState);
    }

    [Fact]
    public void EstopStopsTheControllerAndRaisesAnAlarm()
    {
        // This class's constructor does not clear alarms, and the exact-list assert needs the
        // E-stop alarm to be the only one.
        Robot.Alarms.Clear();
        Assert.Same(StatusCode.OK, Run(() => Jobs::Estop.Run(IP, false)).Status);
        Assert.Equal(StandIn.Robot.CtrlEstop, Robot.CtrlState);
        Assert.Equal(StandIn.Robot.ServoDisabled, Robot.ServoState);
        Assert.Equal(new[] { AlarmService.EStop }, Robot.Alarms);
    }

    [Fact]
    public void ControllerErrorCodeBecomesItsAlarmDescription()
    {
        var arm = new Arm(IP, false);
        Assert.Same(StatusCode.OK, arm.ConnectSync());
        Robot.CtrlState = StandIn.Robot.CtrlEstop;
        StatusCode status = arm.ServoOn();
        Assert.Equal(-254, status.Code);
        Assert.Contains("急停状态下不能执行", status.GetDescription());
    }

    [Fact]
    public void ConnectWarnsOnAnOlderVersionAndFailsOnAMalformedOne()
    {
        // 1.4.9 is below the constructor's 1.5.0: connecting still returns OK but prints a
        // warning, while the two-part "1.5" is expected to make the connection fail with -255.
        Robot.Version = "1.4.9";
        var (status, output) = Run(() => new Arm(IP, false).ConnectSync());
        Assert.Same(StatusCode.OK, status);
        Assert.Contains("1.4.9 is too low", output);

        Robot.Version = "1.5";
        Assert.Equal(-255, new Arm(IP, false).ConnectSync().Code);
    }

    [Fact]
    public void OpModesAreSetExceptNone()
    {
        var arm = new Arm(IP, false);
        arm.ConnectSync();
        // NONE is expected to be refused with -1, while LIMIT_MANUAL is set and then read back
        // through GetSoftMode.
        Assert.Equal(-1, arm.SetSoftMode(UserOpMode.NONE).Code);
        Assert.Same(StatusCode.OK, arm.SetSoftMode(UserOpMode.LIMIT_MANUAL));
        Assert.Equal((UserOpMode.LIMIT_MANUAL, StatusCode.OK), arm.GetSoftMode());
        Assert.Same(StatusCode.OK, arm.SetOpMode(UserOpMode.AUTO));
        Assert.Equal(StandIn.Robot.ModeAuto, Robot.UserOpMode);
    }
}
