extern alias Frames;
using Lanvilia.IR;
using Lanvilia.IR.CoordinateSystem;
using Lanvilia.IR.Types;
using Xunit;
using Jobs = Frames;

/// <summary>003_part: tool and user frames calculated, added, listed, read, updated and deleted.</summary>
public class CoordinateTests : StandInTest
{
    [Fact]
    public void TFCoordinateTestRunsItsWholeSequence()
    {
        var (status, output) = Run(() => Jobs::TFCoordinateTest.Run(IP, false));
        Assert.Same(StatusCode.OK, status);
        // The job lists the frames while its own frame is still held, so exactly one is counted
        // mid-sequence.
        Assert.Contains("Coordinate List Count: 1", output);
        Assert.Empty(Robot.ToolFrames);
    }

    [Fact]
    public void UFCoordinateTestRunsItsWholeSequence()
    {
        var (status, output) = Run(() => Jobs::UFCoordinateTest.Run(IP, false));
        Assert.Same(StatusCode.OK, status);
        Assert.Contains("Coordinate Name: SDK", output);
        Assert.Empty(Robot.UserFrames);
    }

    [Fact]
    public void FramesReadBackAsSetAndMissingOnesAreRefused()
    {
        // ConnectSync must come before any CoordinateSystem call.
        var arm = new Arm(IP, false);
        arm.ConnectSync();
        var frame = new Coordinate { Id = 2, Name = "fixture", Data = new Position(10, 20, 30, 0, 0, 45) };
        Assert.Same(StatusCode.OK, arm.CoordinateSystem.Add(CoordinateType.UserCoordinate, frame));
        var (read, status) = arm.CoordinateSystem.Get(CoordinateType.UserCoordinate, 2);
        Assert.Same(StatusCode.OK, status);
        // Name, Z and C are compared as one tuple, so a mismatch reports all three values at once.
        Assert.Equal(("fixture", 30.0, 45.0), (read.Name, read.Data.Z, read.Data.C));
        Assert.Same(StatusCode.OK, arm.CoordinateSystem.Delete(CoordinateType.UserCoordinate, 2));

        // Get returns a (frame, status) tuple; only the status is checked because tool frame 7 was
        // never added.
        Assert.Same(StatusCode.IndexOutOfRange, arm.CoordinateSystem.Get(CoordinateType.ToolCoordinate, 7).Item2);
        // Three default positions for a tool frame are rejected as an unsupported parameter, while
        // the user-frame calculation in the next test is given four points.
        Assert.Same(StatusCode.UnsupportedParameter, arm.CoordinateSystem.Calculate(CoordinateType.ToolCoordinate, new List<Position> { new(), new(), new() }).Item2);
    }

    [Fact]
    public void UserFrameIsCalculatedFromThreePoints()
    {
        var arm = new Arm(IP, false);
        arm.ConnectSync();
        // The first point sits at X 100 and the second lies 50 along Y from it; the last two are
        // both at the origin.
        var points = new List<Position> { new(100, 0, 0, 0, 0, 0), new(100, 50, 0, 0, 0, 0), new(0, 0, 0, 0, 0, 0), new(0, 0, 0, 0, 0, 0) };
        var (frame, status) = arm.CoordinateSystem.Calculate(CoordinateType.UserCoordinate, points);
        Assert.Same(StatusCode.OK, status);
        // The precision argument 6 compares to six decimal places, so small floating-point error
        // in the calculation still passes.
        Assert.Equal(100, frame.X, 6);
        Assert.Equal(90, frame.A, 6);
    }
}
