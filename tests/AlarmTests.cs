extern alias Alarms;
using Lanvilia.IR;
using Lanvilia.IR.Types;
using StandIn;
using Xunit;
using Jobs = Alarms;

/// <summary>001_part: alarm jobs against the stand-in's alarm service.</summary>
public class AlarmTests : StandInTest
{
    public AlarmTests()
    {
        // xUnit builds a new instance for every fact, so this runs before each one and every fact
        // starts with no active alarms.
        Robot.Alarms.Clear();
    }

    [Fact]
    public void TopAlarmIsTheMostSeriousWithItsDescription()
    {
        Assert.Contains("尚无最严重的警报", Run(() => Jobs::GetTopAlarm.Run(IP, false)).Output);
        // Two alarms are active so the job has to choose between them; the expected code and
        // description belong to the E-stop alarm, not the parameter error.
        Robot.Raise(AlarmService.InvalidParameter);
        Robot.Raise(AlarmService.EStop);
        var (status, output) = Run(() => Jobs::GetTopAlarm.Run(IP, false));
        Assert.Same(StatusCode.OK, status);
        Assert.Contains("Top Error Code: 0000000011010001\n服务端返回错误信息: \n急停已触发", output);
    }

    [Fact]
    public void GetAllActiveAlarmsListsEachInTheAskedLanguage()
    {
        Assert.Contains("当前无活动报警", Run(() => Jobs::GetAllActiveAlarms.Run(IP, false)).Output);
        Robot.Raise(AlarmService.EStop);
        var (status, output) = Run(() => Jobs::GetAllActiveAlarms.Run(IP, false));
        Assert.Same(StatusCode.OK, status);
        Assert.Contains("活动报警数量/Active Alarm Count: 1", output);
        Assert.Contains("急停已触发", output);

        // The Arm API is called directly here to ask for the English description, which the job's
        // printed output above does not show.
        var arm = new Arm(IP, false);
        arm.ConnectSync();
        var (alarms, code) = arm.Alarm.GetAllActiveAlarms(LanguageType.English);
        Assert.Same(StatusCode.OK, code);
        Assert.Contains("Emergency stop triggered", Assert.Single(alarms));
    }

    [Fact]
    public void ResetAlarmsClearsThem()
    {
        Robot.Raise(AlarmService.EStop);
        Assert.Same(StatusCode.OK, Run(() => Jobs::ResetAlarms.Run(IP, false)).Status);
        Assert.Empty(Robot.Alarms);
    }

    [Fact]
    public void AnUnknownControllerCodeIsAFailedLookup()
    {
        // The lookup is expected to fail with -17 for a controller code it cannot resolve.
        Assert.Equal(-17, StatusCode.GetStatusCodeAccordingToAlarmService(IP, "ABC").Code);
    }
}
