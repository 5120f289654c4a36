extern alias Execution;
using System.Globalization;
using Lanvilia.IR;
using Lanvilia.IR.Types;
using Xunit;
using Jobs = Execution;

/// <summary>004_part: program execution and BAS scripts on the stand-in's interpreter.</summary>
public class ExecutionTests : StandInTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with the controller engaged,
    /// which the execution jobs require.
    /// </summary>
    public ExecutionTests()
    {
        Robot.CtrlState = StandIn.Robot.CtrlEngaged;
    }

    [Fact]
    public void ProgramExecutionStartsPausesResumesAndStops()
    {
        var (status, output) = Run(() => Jobs::ProgramExecution.Run(IP, false));
        Assert.Same(StatusCode.OK, status);
        Assert.Contains("程序/Program: test_prog, 状态/Status: 0", output);
        Assert.Contains("Program Stopped Successfully", output);
        // Both the program entry and any file whose key mentions test_prog must be gone, so the
        // job has to clean up its upload as well as stop the program.
        Assert.Empty(Robot.Programs);
        Assert.DoesNotContain(Robot.Files.Keys, f => f.Contains("test_prog"));
    }

    [Fact]
    public void ExecuteBasScriptSendsTheBuiltLines()
    {
        Assert.Same(StatusCode.OK, Run(() => Jobs::ExecuteBasScript.Run(IP, false)).Status);
        // The script name comes first, followed by the sub header; each nesting level adds two
        // spaces of indent, which is why the IF line has two and the ASSIGN line four.
        Assert.Equal(new[] { "test_bas", "SUB main", "  IF R[1] = 0" }, Robot.ScriptLines.Take(3));
        Assert.Contains("    ASSIGN R[1] = 99", Robot.ScriptLines);
        Assert.Equal(new[] { "  ENDIF", "RETURN", "END" }, Robot.ScriptLines.TakeLast(3));
    }

    [Fact]
    public void ScriptNumbersKeepTheirPointInAnyCulture()
    {
        var culture = CultureInfo.CurrentCulture;
        // de-DE writes 12.5 as "12,5", so the assertion fails if MoveLine formats with the current
        // culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var script = new Lanvilia.IR.BasScript.BasScript("test_bas");
            script.Motion.MoveLine(MovePoseType.PR, 1, SpeedType.VALUE, 12.5, SmoothType.SD, 0.5);
            Assert.Equal("  MOVEL PR[1] 12.5 SD 0.5", script.content.Last());
        }
        finally
        {
            // CurrentCulture belongs to the thread, so it is restored in finally to keep later
            // tests from running in German formatting.
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void ProgramsNotThereAreRefused()
    {
        var arm = new Arm(IP, false);
        arm.ConnectSync();
        Assert.Contains("对象不存在", arm.Execution.Start("nothing").GetDescription());
        Assert.Equal(-255, arm.Execution.Pause("nothing").Code);
        Assert.Contains("对象不存在", arm.Execution.Stop().GetDescription());
    }
}
