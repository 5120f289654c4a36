extern alias Motion;
using Lanvilia.IR;
using Lanvilia.IR.Motion;
using Lanvilia.IR.Types;
using Xunit;
using Jobs = Motion;

/// <summary>022_part: the fourteen motion jobs, each on the stand-in's state.</summary>
public class MotionTests : StandInTest
{
    /// <summary>
    /// Each test gets its own Arm because xUnit creates a new instance per test.
    /// </summary>
    private readonly Arm arm = new(IP, false);

    public MotionTests()
    {
        Robot.CtrlState = StandIn.Robot.CtrlEngaged;
        Robot.ServoState = StandIn.Robot.ServoReady;
        // Nine joint values with J5 at 90 and every other joint at 0 are the pose that all the
        // expected results below start from.
        Robot.Joints = new double[] { 0, 0, 0, 0, 90, 0, 0, 0, 0 };
        arm.ConnectSync();
    }

    private static string Output(Func<string, bool, StatusCode> job)
    {
        var (status, output) = Run(() => job(IP, false));
        Assert.Same(StatusCode.OK, status);
        return output;
    }

    [Fact]
    public void GetMotionParametersPrintsTheRatiosAndFrames()
    {
        (Robot.VelRatio, Robot.ToolFrameId, Robot.CoordinateType) = (40, 3, 4);
        string output = Output(Jobs::GetMotionParameters.Run);
        Assert.Contains("OVC: 40", output);
        Assert.Contains("TF: 3", output);
        Assert.Contains("TCS: TOOL", output);
    }

    [Fact]
    public void SetMotionParametersSetsThemOnTheController()
    {
        Output(Jobs::SetMotionParameters.Run);
        // The velocity and acceleration ratios are stored as fractions, 0.5 and 0.8.
        Assert.Equal((0.5, 0.8, 2, 1, 3), (Robot.VelRatio, Robot.AccRatio, Robot.ToolFrameId, Robot.UserFrameId, Robot.CoordinateType));
        Assert.Equal(20, (int)Robot.PositionControlParams["timeout"]);
    }

    [Fact]
    public void ConvertCartToJointGivesTheJoints()
    {
        Assert.Contains("Joint Data: [30, 10, 0, 0, 90, 0", Output(Jobs::ConvertCartToJoint.Run));
    }

    [Fact]
    public void ConvertJointToCartGivesThePose()
    {
        // Joints 30 and 10 map back to X 300 and Y 100, the tenfold relation between joints and
        // pose.
        Assert.Contains("Position Data: [300, 100, 0, 0, 90, 0]", Output(Jobs::ConvertJointToCart.Run));
    }

    [Fact]
    public void MoveJointEndsAtItsTarget()
    {
        Output(Jobs::MoveJoint.Run);
        Assert.Equal(new double[] { 10, -10, 0, 0, 90, 0 }, Robot.Joints.Take(6));
    }

    [Fact]
    public void MoveLineMovesFiftyAlongX()
    {
        Output(Jobs::MoveLine.Run);
        // Moving 50 along X needs J1 to move by 5, since X is ten times J1.
        Assert.Equal(new double[] { 5, 0, 0, 0, 90, 0 }, Robot.Joints.Take(6));
    }

    [Fact]
    public void MoveCircleEndsAtTheArcsEnd()
    {
        Output(Jobs::MoveCircle.Run);
        // The circle job ends at the same point as the line job, so it gives the same joints.
        Assert.Equal(new double[] { 5, 0, 0, 0, 90, 0 }, Robot.Joints.Take(6));
    }

    [Fact]
    public void GetCurrentPosePrintsBothForms()
    {
        Robot.Joints = new double[] { 20, -10, 0, 0, 90, 0, 0, 0, 0 };
        string output = Output(Jobs::GetCurrentPose.Run);
        Assert.Contains("Joint Data: [20, -10, 0, 0, 90, 0", output);
        Assert.Contains("Position Data: [200, -100, 0, 0, 90, 0]", output);
    }

    [Fact]
    public void MovesOutsideTheirRangesAreRefused()
    {
        var target = new MotionPose { Pt = PoseType.Joint, Joint = new Joint { J1 = 10 } };
        // Parameter checks in the API return their own English messages before anything is sent;
        // vel must be in 0..1 and acc in 0..1.2.
        Assert.Equal("vel must in 0 to 1", arm.Motion.MoveJoint(target, 2).GetDescription());
        Assert.Equal("acc must in 0 to 1.2", arm.Motion.MoveLine(target, 100, 2).GetDescription());
        target.Joint.J1 = 200;
        // J1 at 200 and an override of 150 pass the local checks but are refused by the controller
        // as invalid parameters.
        Assert.Contains("参数无效", arm.Motion.MoveJoint(target).GetDescription());
        Assert.Contains("参数无效", arm.Motion.SetOVC(150).GetDescription());
        // None of the refused moves may have moved joint one.
        Assert.Equal(0, Robot.Joints[0]);
    }

    [Fact]
    public void GetDHParamPrintsTheValuesSet()
    {
        var (dh, _) = arm.Motion.GetDHParam(1);
        // Only d of the first entry changes, so the job must print the new d of 401.5 beside the a
        // of 25 it read.
        dh[0].d = 401.5;
        Assert.Same(StatusCode.OK, arm.Motion.SetDHParam(dh));
        Assert.Contains("id=1, d=401.5, a=25", Output(Jobs::GetDHParam.Run));
    }

    [Fact]
    public void SetDHParamWritesBackWhatItRead()
    {
        var before = Robot.DH.ToString();
        Output(Jobs::SetDHParam.Run);
        // The job writes back exactly what it read, so the DH table's string form must be
        // unchanged.
        Assert.Equal(before, Robot.DH.ToString());
        // A single-entry DH list is refused as an invalid parameter.
        Assert.Contains("参数无效", arm.Motion.SetDHParam(new List<DHparam> { new(1, 0, 0, 0, 0) }).GetDescription());
    }

    [Fact]
    public void DragControlKeepsItsSettings()
    {
        Output(Jobs::DragControl.Run);
        Assert.True((bool)Robot.DragSet["is_continuous_drag"]);
        // Index 2 of the Euler restriction data must be false after the job, showing that the
        // job's drag settings were kept.
        Assert.False((bool)Robot.DragSet["drag_restriction_euler"]["data"][2]);
        Assert.False(Robot.DragEnabled);
        // Removing the joint restriction shows that GetDragSet still succeeds without it and
        // reports J9 as true.
        Robot.DragSet.Remove("drag_restriction_joint");
        var (drag, status) = arm.Motion.GetDragSet();
        Assert.Same(StatusCode.OK, status);
        Assert.True(drag.JointStatus.J9);
    }

    [Fact]
    public void PositionControlEntersAndExits()
    {
        Output(Jobs::PositionControl.Run);
        Assert.False(Robot.PositionControl);
        // Once the job has left position control, a second exit is refused by the mode check.
        Assert.Contains("当前模式不允许此操作", arm.Motion.ExitPositionControl().GetDescription());
    }

    [Fact]
    public void PayloadControlAddsReadsUpdatesAndDeletes()
    {
        string output = Output(Jobs::PayloadControl.Run);
        Assert.Contains("Payload 5: SDK, 1.5 kg, Z=40 mm", output);
        Assert.Contains("Current payload: 5", output);
        // The job deletes its payload and resets the current payload to 0, so nothing is left over
        // for other tests.
        Assert.Empty(Robot.Payloads);
        Assert.Equal(0, Robot.CurrentPayload);
    }

    [Fact]
    public void PayloadIdentifyWeighsTheMountedLoadWithAxisThreeLevel()
    {
        Assert.Contains("Identified payload: 2.5 kg", Output(Jobs::PayloadIdentify.Run));
        // Identification needs axis three level; at 30 degrees it fails with the
        // axis-three-not-level message.
        Robot.Joints[2] = 30;
        Assert.Contains("轴3未在水平位置", arm.Motion.Payload.PayloadIdentify().Item2.GetDescription());
    }
}
