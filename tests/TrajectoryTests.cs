extern alias Trajectory;
using Lanvilia.IR;
using Lanvilia.IR.Types;
using Xunit;
using Jobs = Trajectory;

/// <summary>027_part: the offline trajectory flow from the CSV to the robot's motion.</summary>
public class TrajectoryTests : StandInTest
{
    private readonly Arm arm = new(IP, false);

    public TrajectoryTests()
    {
        Robot.CtrlState = StandIn.Robot.CtrlEngaged;
        Robot.ServoState = StandIn.Robot.ServoReady;
        arm.ConnectSync();
        // The trajectory job requires automatic mode, which the last test undoes to show the
        // refusal.
        arm.SetOpMode(UserOpMode.AUTO);
    }

    [Fact]
    public void OfflineTrajectoryEndsAtTheLastCsvPoint()
    {
        var (status, output) = Run(() => Jobs::OfflineTrajectory.Run(IP, false));
        Assert.Same(StatusCode.OK, status);
        Assert.Contains("Final transform state: TRANSFORM_SUCCESS", output);
        // The move carries on after the job returns, so the test waits a second before reading the
        // final joints.
        Thread.Sleep(1000);
        // The joints must equal the last CSV point, and afterwards the robot is idle with its
        // servos ready.
        Assert.Equal(new double[] { 20, 10, 40, 0, 30, 0 }, Robot.Joints.Take(6));
        Assert.Equal((StandIn.Robot.RobotIdle, StandIn.Robot.ServoReady), (Robot.RobotState, Robot.ServoState));
    }

    [Fact]
    public void AnUnreadableCsvEndsInTheFailedState()
    {
        string csv = Path.Combine(Path.GetTempPath(), "unreadable.csv");
        // The second line holds words where numbers belong, so transformation has to fail.
        File.WriteAllText(csv, "0,0,0\nnot,a,point,0,0,0\n");
        Assert.Same(StatusCode.OK, arm.FileManager.Upload(csv, FileType.TmpFile, true));
        var (name, status) = arm.Trajectory.TransformCsvToTrajectory("unreadable.csv");
        Assert.Same(StatusCode.OK, status);
        // Transformation runs in the background: straight after the call it is still running, and
        // after the 1.1 s wait it has failed.
        Assert.Equal(TransformState.TRANSFORM_RUNNING, arm.Trajectory.CheckTransformStatus(name).Item1);
        Thread.Sleep(1100);
        Assert.Equal(TransformState.TRANSFORM_FAILED, arm.Trajectory.CheckTransformStatus(name).Item1);
        // A trajectory whose transform failed cannot be set as the offline file, and the
        // controller reports the object as missing.
        Assert.Contains("对象不存在", arm.Trajectory.SetOffLineTrajectoryFile(name).GetDescription());
    }

    [Fact]
    public void OfflineTrajectoryNeedsAutomaticMode()
    {
        // Switching to manual mode after the constructor's AUTO makes the job refuse to run.
        arm.SetOpMode(UserOpMode.LIMIT_MANUAL);
        var (status, output) = Run(() => Jobs::OfflineTrajectory.Run(IP, false));
        Assert.Same(StatusCode.OtherReason, status);
        Assert.Contains("must be in automatic mode", output);
    }
}
