// Part of the controller stand-in (see Controller.cs): payloads, kept by id, and payload
// identification. Identification weighs the load the stand-in robot carries (Robot.MountedLoad),
// taking the weight from the request when one is given; it runs for a second after it starts.
using Newtonsoft.Json.Linq;

namespace StandIn;

public static partial class Rpc
{
    private const int IdentifyInit = 4, IdentifyRunning = 5, IdentifySuccess = 6;

    private static void AddPayloadCalls()
    {
        // A payload is {"data": {"id", "comment", "weight", "mass_center": {"data": [3]}, "inertia_moment": {"data": [3]}}}.
        Calls["rpc/motion_control/axis_group/addPayload"] = b => Store(R.Payloads, (JObject)b["data"], (int)b["data"]["id"], adding: true);
        Calls["rpc/motion_control/axis_group/updatePayload"] = b => Store(R.Payloads, (JObject)b["data"], (int)b["data"]["id"], adding: false);
        Calls["rpc/motion_control/axis_group/deletePayload"] = b =>
        {
            int id = (int)b["param"]["param"];
            if (!R.Payloads.Remove(id)) throw new RpcError(AlarmService.NotFound);
            if (R.CurrentPayload == id) R.CurrentPayload = 0;
            return null;
        };
        Calls["rpc/motion_control/axis_group/getPayloadInfoById"] = b => Held(R.Payloads, Index(Arg(b)));
        Calls["rpc/motion_control/axis_group/getAllValidPayloadSummaryInfo"] = _ => new
        {
            payload_summary_info = R.Payloads.Values.Select(p => new { id = p["id"], comment = p["comment"] }),
        };
        Calls["rpc/motion_control/axis_group/getCurrentPayload"] = _ => Value(R.CurrentPayload);
        Calls["rpc/motion_control/axis_group/setCurrentPayload"] = b =>
        {
            int id = (int)b["param"]["param"][1];
            R.CurrentPayload = id == 0 || R.Payloads.ContainsKey(id) ? id : throw new RpcError(AlarmService.NotFound);
            return null;
        };

        Calls["rpc/motion_control/axisThreeHorizontal"] = _ => Value(R.Joints.Take(3));
        // {"params": {"params": [weight, angle]}}: the angle axis six turns through during identification.
        Calls["rpc/motion_control/interferenceCheckForPayloadIdentify"] = b => Angle(b["params"]["params"][1]);
        Calls["rpc/motion_control/payloadIdentifyStart"] = _ =>
        {
            NotInEstop();
            if (Math.Abs(R.Joints[2]) > 1) throw new RpcError(AlarmService.WrongMode);
            R.IdentifyState = IdentifyInit;
            return null;
        };
        // {"data1": {"data": 1}, "data2": {"data": [weight, angle]}}
        Calls["rpc/motion_control/startPayloadIdentify"] = b =>
        {
            if (R.IdentifyState != IdentifyInit) throw new RpcError(AlarmService.WrongMode);
            Angle(b["data2"]["data"][1]);
            double weight = (double)b["data2"]["data"][0];
            R.IdentifyResult = new[] { weight > 0 ? weight : R.MountedLoad[0] }.Concat(R.MountedLoad.Skip(1)).ToArray();
            R.IdentifyState = IdentifyRunning;
            R.IdentifyStarted = DateTime.Now;
            return null;
        };
        Calls["rpc/motion_control/getPayloadIdentifyState"] = _ =>
            Value(R.IdentifyState == IdentifyRunning && DateTime.Now - R.IdentifyStarted >= TimeSpan.FromSeconds(1) ? R.IdentifyState = IdentifySuccess : R.IdentifyState);
        Calls["rpc/motion_control/payloadIdentifyDone"] = _ => { R.IdentifyState = 0; return null; };
        // [weight, mass centre x, y, z, inertia lx, ly, lz]
        Calls["rpc/motion_control/payloadIdentifyResult"] = _ => Value(R.IdentifyResult ?? throw new RpcError(AlarmService.NotFound));
    }

    private static object Angle(JToken angle) => Math.Abs((double)angle) <= 90 ? null : throw new RpcError(AlarmService.InvalidParameter);
}
