extern alias Extensions;
using Lanvilia.IR;
using Lanvilia.IR.Extension;
using Xunit;
using Jobs = Extensions;

/// <summary>005_part: the stand-in's extensions, listed, shown, toggled and called.</summary>
public class ExtensionTests : StandInTest
{
    [Fact]
    public void GetListListsTheExtensions()
    {
        // Only the output is checked here, because the count line only shows that the single
        // extension was listed.
        Assert.Contains("Extension Service Count: 1", Run(() => Jobs::GetList.Run(IP, false)).Output);
    }

    [Fact]
    public void GetShowsTheExtension()
    {
        var (status, output) = Run(() => Jobs::Get.Run(IP, false));
        Assert.Same(StatusCode.OK, status);
        Assert.Contains("MathService 1.0.0", output);
    }

    [Fact]
    public void ToggleSwitchesTheStateAndBack()
    {
        bool before = StandIn.Extensions.All["MathService"].Enabled;
        Assert.Same(StatusCode.OK, Run(() => Jobs::Toggle.Run(IP, false)).Status);
        Assert.Equal(!before, StandIn.Extensions.All["MathService"].Enabled);
        // A second toggle puts the state back, so test order does not change what other tests see.
        Run(() => Jobs::Toggle.Run(IP, false));
        Assert.Equal(before, StandIn.Extensions.All["MathService"].Enabled);
    }

    [Fact]
    public void CallServiceAddsTheQueryNumbers()
    {
        Assert.Contains("1 + 2 = 3", Run(() => Jobs::CallService.Run(IP, false)).Output);
        // The arguments are a dictionary of query numbers; 2.5 + 4 gives 6.5, and the returned
        // value is cast to double so it can be compared.
        var (value, status) = new Extension(IP).CallService("MathService", "add", new() { ["a"] = 2.5, ["b"] = 4 });
        Assert.Equal((6.5, StatusCode.OK), ((double)value, status));
    }

    [Fact]
    public void NamesNotHeldAreErrors()
    {
        var extension = new Extension(IP);
        // Unknown extension names, and unknown methods on a known extension, all come back with
        // code -255.
        Assert.Equal(-255, extension.Get("Nothing").Item2.Code);
        Assert.Equal(-255, extension.Toggle("Nothing").Code);
        Assert.Equal(-255, extension.CallService("MathService", "nothing", new()).Item2.Code);
    }
}
