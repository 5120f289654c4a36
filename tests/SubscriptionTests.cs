extern alias Subscriptions;
using Lanvilia.IR;
using Newtonsoft.Json.Linq;
using Xunit;
using Jobs = Subscriptions;

/// <summary>026_part: subscriptions publish the stand-in's current values over /ws.</summary>
public class SubscriptionTests : StandInTest
{
    public SubscriptionTests()
    {
        Robot.Registers["r"][2] = new JObject { ["index"] = 2, ["value"] = 7.5 };
        Robot.Signals["DO"][1] = 1;
    }

    [Fact]
    public void CallbackReceivingPrintsTenMessagesOfTheCurrentValues()
    {
        var (status, output) = Run(() => Jobs::CallbackReceiving.Run(IP, false));
        Assert.Same(StatusCode.OK, status);
        Assert.Contains("Received Message #10", output);
        // The callback job must stop after exactly ten messages.
        Assert.DoesNotContain("Received Message #11", output);
        Assert.Contains("R[2]: 7.5", output);
        Assert.Contains("DO[1]: 1", output);
        Assert.Contains("/publish/motion_control/axis_group/feedback/joints", output);
    }

    [Fact]
    public void PollingReceivingFollowsAChangedRegister()
    {
        var arm = new Arm(IP, false);
        arm.ConnectSync();
        // The write goes after the constructor's 7.5 is seeded, so the polling job must show 8.25
        // to prove it follows the change.
        Assert.Same(StatusCode.OK, arm.Registers.Write_R(2, 8.25));
        var (status, output) = Run(() => Jobs::PollingReceiving.Run(IP, false));
        Assert.Same(StatusCode.OK, status);
        Assert.Contains("R[2]: 8.25", output);
    }
}
