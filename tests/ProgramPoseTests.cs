extern alias Poses;
using Lanvilia.IR;
using Lanvilia.IR.Types;
using Newtonsoft.Json.Linq;
using Xunit;
using Jobs = Poses;

/// <summary>ProgramPoses: pose jobs on test_prog, uploaded first as the program does.</summary>
public class ProgramPoseTests : StandInTest
{
    /// <summary>
    /// Four levels up from the test output directory reaches the folder that holds ProgramPoses,
    /// where the sample program lives.
    /// </summary>
    private static readonly string TestProgram = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../ProgramPoses/src/ProgramPoses/test_files/test_prog.xml"));
    private readonly Arm arm = new(IP, false);

    public ProgramPoseTests()
    {
        arm.ConnectSync();
        // Uploading with overwrite before each test resets test_prog to the file's two poses,
        // whatever an earlier test added or changed.
        Assert.Same(StatusCode.OK, arm.FileManager.Upload(TestProgram, FileType.UserProgram, true));
    }

    private JArray Poses => (JArray)JObject.Parse(Robot.Files["robot_data/progs/plains/test_prog.json"])["poses"];

    [Fact]
    public void ReadPrintsThePoseInDegrees()
    {
        var (status, output) = Run(() => Jobs::ReadProgramPose.Run(IP, false));
        Assert.Same(StatusCode.OK, status);
        // J3 of the first pose is stored as 90.0002, so the job must print it without rounding.
        Assert.Contains("Joint Data: [0, 0, 90.0002", output);
    }

    [Fact]
    public void WriteReplacesThePoseThatIsReadBack()
    {
        Assert.Same(StatusCode.OK, Run(() => Jobs::WriteProgramPose.Run(IP, false)).Status);
        // The job writes pose 2 under a new name, which must differ from the uploaded "P2" and be
        // what Read returns.
        string written = (string)Poses.Single(p => (int)p["id"] == 2)["name"];
        Assert.NotEqual("P2", written);
        Assert.Equal(written, arm.ProgramPoses.Read("test_prog", 2).pose.Name);
    }

    [Fact]
    public void AddAddsAPoseOnce()
    {
        Assert.Same(StatusCode.OK, Run(() => Jobs::AddProgramPose.Run(IP, false)).Status);
        Assert.Contains(Poses, p => (int)p["id"] == 3);
        // A second run tries id 3 again and gets PoseIndexDuplicated.
        Assert.Same(StatusCode.PoseIndexDuplicated, Run(() => Jobs::AddProgramPose.Run(IP, false)).Status);
        // Add stores under the index it is given, not the pose's own Id, so reading pose 1 and
        // adding it as 4 leaves a single pose 1.
        Assert.Same(StatusCode.OK, arm.ProgramPoses.Add("test_prog", 4, arm.ProgramPoses.Read("test_prog", 1).pose));
        Assert.Single(Poses, p => (int)p["id"] == 1);
        Assert.Contains(Poses, p => (int)p["id"] == 4);
    }

    [Fact]
    public void ReadAllListsEveryPose()
    {
        var (status, output) = Run(() => Jobs::ReadAllProgramPoses.Run(IP, false));
        Assert.Same(StatusCode.OK, status);
        Assert.Contains("Number of poses: 2", output);
    }

    [Fact]
    public void DeleteRemovesThePose()
    {
        var pose = arm.ProgramPoses.Read("test_prog", 1).pose;
        // Id is set to 3 as well as the index, so the stored pose matches the one the delete job
        // targets.
        pose.Id = 3;
        Assert.Same(StatusCode.OK, arm.ProgramPoses.Add("test_prog", 3, pose));
        Assert.Same(StatusCode.OK, Run(() => Jobs::DeleteProgramPose.Run(IP, false)).Status);
        Assert.DoesNotContain(Poses, p => (int)p["id"] == 3);
        // A second delete finds no pose 3 and returns ProgramPoseNotFound.
        Assert.Same(StatusCode.ProgramPoseNotFound, Run(() => Jobs::DeleteProgramPose.Run(IP, false)).Status);
    }

    [Fact]
    public void ConvertGivesTheCartesianFormAndBack()
    {
        var (status, output) = Run(() => Jobs::ConvertProgramPose.Run(IP, false));
        Assert.Same(StatusCode.OK, status);
        Assert.Contains("Position Data: [0, 0, 900.002", output);
        var (cart, _) = arm.ProgramPoses.ConvertPose(arm.ProgramPoses.Read("test_prog", 1).pose, PoseType.Cart);
        var (joint, back) = arm.ProgramPoses.ConvertPose(cart, PoseType.Joint);
        Assert.Same(StatusCode.OK, back);
        // Converting to Cartesian and back must return J3 to four decimal places.
        Assert.Equal(90.0002, joint.PoseData.Joint.J3, 4);
    }

    [Fact]
    public void IndexesNotThereAreRefused()
    {
        Assert.Same(StatusCode.IndexOutOfRange, arm.ProgramPoses.Read("test_prog", 9).sc);
        // Index 0 is refused like 9, so pose indexes start at 1.
        Assert.Same(StatusCode.IndexOutOfRange, arm.ProgramPoses.Read("test_prog", 0).sc);
        Assert.Same(StatusCode.ProgramNotFound, arm.ProgramPoses.Read("nothing", 1).sc);
    }
}
