extern alias Files;
using Lanvilia.IR;
using Lanvilia.IR.Types;
using Xunit;
using Jobs = Files;

/// <summary>021_part: program file jobs against the stand-in's file service.</summary>
public class FileTests : StandInTest
{
    /// <summary>
    /// Four levels up from the test output directory reaches the folder that holds 021_part, whose
    /// src/test_files keeps the sample files and the download folder.
    /// </summary>
    private static readonly string TestFiles = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../021_part/src/test_files"));

    /// <summary>
    /// Each row gives the job name, the path of its download under test_files/download, and the
    /// file name as uploaded, which the job prints when it finds it.
    /// </summary>
    public static TheoryData<string, string, string> Jobs => new()
    {
        { "UserProgramOperations", "test_prog/test_prog.xml", "test_prog.xml" },
        { "BlockProgramOperations", "test_block_prog/test_block_prog.block", "test_block_prog.block" },
        { "TmpFileOperations", "test.csv", "test.csv" },
        { "TrajectoryProgramOperations", "test_torque.trajectory", "test_torque.trajectory" },
    };

    [Theory]
    [MemberData(nameof(Jobs))]
    public void JobUploadsDownloadsFindsAndDeletesItsFile(string job, string downloaded, string uploaded)
    {
        // Any name not matched explicitly falls to the trajectory job, so a new row with a
        // misspelt name would run that job.
        Func<string, bool, StatusCode> run = job switch
        {
            "UserProgramOperations" => Jobs::UserProgramOperations.Run,
            "BlockProgramOperations" => Jobs::BlockProgramOperations.Run,
            "TmpFileOperations" => Jobs::TmpFileOperations.Run,
            _ => Jobs::TrajectoryProgramOperations.Run,
        };
        string download = Path.Combine(TestFiles, "download", downloaded);
        // A download left by an earlier run is deleted first, so the byte comparison only passes
        // on a file this run wrote.
        if (File.Exists(download)) File.Delete(download);
        var (status, output) = Run(() => run(IP, false));
        Assert.Same(StatusCode.OK, status);
        Assert.Contains("找到文件/Found File: " + uploaded, output);
        Assert.Equal(File.ReadAllBytes(Path.Combine(TestFiles, uploaded)), File.ReadAllBytes(download));
        Assert.DoesNotContain(Robot.Files.Keys, f => f.EndsWith("/" + uploaded));
    }

    [Fact]
    public void FilesNotHeldAndWrongExtensionsAreRefused()
    {
        var arm = new Arm(IP, false);
        arm.ConnectSync();
        Assert.Same(StatusCode.FileNotFound, arm.FileManager.Download("gone", FileType.TmpFile, Path.GetTempPath()));
        Assert.Same(StatusCode.FileNotFound, arm.FileManager.Delete("gone", FileType.UserProgram));
        // A .csv uploaded as a user program is refused for its extension, even though the file
        // exists.
        Assert.Same(StatusCode.UnsupportedFileType, arm.FileManager.Upload(Path.Combine(TestFiles, "test.csv"), FileType.UserProgram));
    }

    [Theory]
    [InlineData("test_prog.xml", FileType.UserProgram, "robot_data/progs/plains/test_prog.json")]
    [InlineData("test_torque.trajectory", FileType.TrajectoryProgram, "robot_data/progs/trajectory/test_torque.trajectory")]
    public void FilesThereAreKeptUnlessOverwritingIsAsked(string file, FileType type, string written)
    {
        var arm = new Arm(IP, false);
        arm.ConnectSync();
        string path = Path.Combine(TestFiles, file);
        // The first upload asks for overwriting, so a copy left by another test does not make it
        // fail.
        Assert.Same(StatusCode.OK, arm.FileManager.Upload(path, type, true));
        // Without the flag, Upload leaves the existing file in place and reports FileAlreadyExist.
        Assert.Same(StatusCode.FileAlreadyExist, arm.FileManager.Upload(path, type));
        Assert.Same(StatusCode.FileAlreadyExist, arm.FileManager.WriteFile(written, "{}", false, type));
        Assert.Same(StatusCode.OK, arm.FileManager.Delete(Path.GetFileNameWithoutExtension(file), type));
    }
}
