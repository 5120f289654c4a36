extern alias Registers;
extern alias Signals;
using Lanvilia.IR;
using Lanvilia.IR.Types;
using Xunit;

/// <summary>028_part (registers) and 029_part (IO signals).</summary>
public class RegisterAndSignalTests : StandInTest
{
    /// <summary>
    /// The first argument is also the key of Robot.Registers, so the cleanup check at the end finds
    /// the right table.
    /// </summary>
    [Theory]
    [InlineData("r", "Value = 9.9")]
    [InlineData("mr", "Value = 9")]
    [InlineData("sr", "Value = test")]
    [InlineData("pr", "ID = 1")]
    public void RegisterJobWritesReadsBackAndDeletes(string type, string read)
    {
        // Any type other than r, mr and sr runs the PR job.
        Func<string, bool, StatusCode> run = type switch
        {
            "r" => Registers::RRegisterOperations.Run,
            "mr" => Registers::MRRegisterOperations.Run,
            "sr" => Registers::SRRegisterOperations.Run,
            _ => Registers::PRRegisterOperations.Run,
        };
        var (status, output) = Run(() => run(IP, false));
        Assert.Same(StatusCode.OK, status);
        Assert.Contains(read, output);
        // Index 1 must be gone again, because the job deletes what it wrote.
        Assert.False(Robot.Registers[type].ContainsKey(1));
    }

    [Fact]
    public void ModbusJobWritesBothRegisterKinds()
    {
        var (status, output) = Run(() => Registers::ModbusRegisterOperations.Run(IP, false));
        Assert.Same(StatusCode.OK, status);
        Assert.Contains("Read MI Input Register Success: 值/Value = 9", output);
        // Holding register 1 holds the 8 that the job wrote; the input register read of 9 is
        // checked in the output.
        Assert.Equal(8, Robot.HoldingRegisters[1]);
    }

    [Fact]
    public void MissingRegistersAndBadIndexesAreControllerErrors()
    {
        var arm = new Arm(IP, false);
        arm.ConnectSync();
        Assert.Contains("对象不存在", arm.Registers.Read_R(42).code.GetDescription());
        Assert.Contains("对象不存在", arm.Registers.Delete_SR(42).GetDescription());
        // MR index 0 is refused as an invalid parameter, while missing R and SR indexes report a
        // missing object.
        Assert.Contains("参数无效", arm.Registers.Write_MR(0, 1, "", "").GetDescription());
        // DI index 0 comes back with code -254, and writing to DI, an input, is refused.
        Assert.Equal(-254, arm.Signals.Read(SignalType.DI, 0).Item2.Code);
        Assert.Contains("参数无效", arm.Signals.Write(SignalType.DI, 1, 1).GetDescription());
    }

    [Fact]
    public void ReadSignalReadsTheInput()
    {
        Robot.Signals["DI"][1] = 1;
        Assert.Contains("has value 1", Run(() => Signals::ReadSignal.Run(IP, false)).Output);
    }

    [Fact]
    public void WriteSignalSetsTheOutputThatIsReadBack()
    {
        // DO 1 starts at 0, so reading 1 afterwards proves that the job wrote it.
        Robot.Signals["DO"][1] = 0;
        Assert.Same(StatusCode.OK, Run(() => Signals::WriteSignal.Run(IP, false)).Status);
        var arm = new Arm(IP, false);
        arm.ConnectSync();
        Assert.Equal((1, StatusCode.OK), arm.Signals.Read(SignalType.DO, 1));
    }
}
