extern alias Jogging;
using Lanvilia.IR;
using Lanvilia.IR.Types;
using Xunit;
using Jobs = Jogging;

/// <summary>024_part: jogging moves the stand-in's joints, in a manual mode only.</summary>
public class JoggingTests : StandInTest
{
    public JoggingTests()
    {
        // Jogging needs the controller engaged and a manual mode; the op mode is set through a
        // real API call, so that call must also return OK.
        Robot.CtrlState = StandIn.Robot.CtrlEngaged;
        var arm = new Arm(IP, false);
        arm.ConnectSync();
        Assert.Same(StatusCode.OK, arm.SetOpMode(UserOpMode.LIMIT_MANUAL));
    }

    [Fact]
    public void ContinuousJoggingMovesAxisThree()
    {
        double before = Robot.Joints[2];
        Assert.Same(StatusCode.OK, Run(() => Jobs::ContinuousJogging.Run(IP, false)).Status);
        // Continuous jogging only has to move axis three by more than one degree, because how far
        // it travels depends on how long the job jogs.
        Assert.True(Robot.Joints[2] > before + 1);
    }

    [Fact]
    public void StepJoggingStepsAxisOneOutAndBack()
    {
        double before = Robot.Joints[0];
        Assert.Same(StatusCode.OK, Run(() => Jobs::StepJogging.Run(IP, false)).Status);
        // JointStep keeps the step size the job sets, 5, while the joint ends where it started
        // because the job steps out and back again.
        Assert.Equal(5, Robot.JointStep[0]);
        Assert.Equal(before, Robot.Joints[0], 6);
    }

    [Fact]
    public void MultiJoggingMovesThreeAxes()
    {
        double[] before = (double[])Robot.Joints.Clone();
        Assert.Same(StatusCode.OK, Run(() => Jobs::MultiJogging.Run(IP, false)).Status);
        Assert.All(new[] { 0, 1, 2 }, axis => Assert.True(Robot.Joints[axis] > before[axis] + 1));
        // Index 3 is axis four, which the job does not jog, so it must keep exactly its old value.
        Assert.Equal(before[3], Robot.Joints[3]);
    }

    [Fact]
    public void JoggingOutsideManualModeIsRefused()
    {
        var arm = new Arm(IP, false);
        arm.ConnectSync();
        // AUTO is set here after the constructor's manual mode, so jogging is refused only for
        // this test.
        arm.SetOpMode(UserOpMode.AUTO);
        double[] before = (double[])Robot.Joints.Clone();
        var (status, output) = Run(() => Jobs::StepJogging.Run(IP, false));
        Assert.Same(StatusCode.OtherReason, status);
        Assert.Contains("Jogging must be in manual mode", output);
        // A direct Move call gets the controller's mode-not-allowed description, while the job
        // checks the mode itself and prints its own message.
        Assert.Contains("当前模式不允许此操作", arm.Jogging.Move(1, MoveMode.Stepping).GetDescription());
        Assert.Equal(before, Robot.Joints);
        Assert.Contains(StandIn.AlarmService.WrongMode, Robot.Alarms);
    }
}
