// Part of the controller stand-in (see Controller.cs): registers (R, MR, SR, PR), modbus
// registers and IO signals, kept so that what is written is read back.
using Newtonsoft.Json.Linq;

namespace StandIn;

public static partial class Rpc
{
    private static void AddRegisterCalls()
    {
        foreach (string type in new[] { "r", "mr", "sr" })
        {
            var registers = R.Registers[type];
            // Body {"iArg": {"index", "name", "comment", "value"}}; a read answers {"value", ...}.
            Calls[$"rpc/reg_manager/{type}/getReg"] = b => Held(registers, Index(b["iArg"]["index"]));
            Calls[$"rpc/reg_manager/{type}/addReg"] = b => Store(registers, (JObject)b["iArg"], (int)b["iArg"]["index"], adding: true);
            Calls[$"rpc/reg_manager/{type}/updateReg"] = b => Store(registers, (JObject)b["iArg"], (int)b["iArg"]["index"], adding: false);
            Calls[$"rpc/reg_manager/{type}/deleteReg"] = b => registers.Remove(Index(b["iArg"]["index"])) ? null : throw new RpcError(AlarmService.NotFound);
        }
        // A pose register travels as {"data": {"id", "name", "comment", "pos_type", "pos", "posture"}}.
        var poses = R.Registers["pr"];
        Calls["rpc/reg_manager/pr/getReg"] = b => Held(poses, Index(b["iArg"]["index"]));
        Calls["rpc/reg_manager/pr/addReg"] = b => Store(poses, (JObject)b["data"], (int)b["data"]["id"], adding: true);
        Calls["rpc/reg_manager/pr/updateReg"] = b => Store(poses, (JObject)b["data"], (int)b["data"]["id"], adding: false);
        Calls["rpc/reg_manager/pr/deleteReg"] = b => poses.Remove(Index(b["iArg"]["index"])) ? null : throw new RpcError(AlarmService.NotFound);

        // Modbus registers: {"iArg": {"offset", "num", "values"}}; a read answers {"value": [...]}.
        Calls["rpc/modbus/readHoldingRegs"] = b => ReadModbus(R.HoldingRegisters, (JObject)b["iArg"]);
        Calls["rpc/modbus/writeHoldingRegs"] = b => WriteModbus(R.HoldingRegisters, (JObject)b["iArg"]);
        Calls["rpc/modbus/readInputRegs"] = b => ReadModbus(R.InputRegisters, (JObject)b["iArg"]);
        Calls["rpc/modbus/writeInputRegs"] = b => WriteModbus(R.InputRegisters, (JObject)b["iArg"]);

        // IO signals by bit: get{type}ByBit {"param": {"value": index}}, set{type}ByBit
        // {"param": {"value": [index, value]}}; only outputs can be set.
        foreach (var (type, bits) in R.Signals)
        {
            Calls[$"rpc/io_mapping/get{type}ByBit"] = b => Value(bits[Bit(bits, b["param"]["value"])]);
            Calls[$"rpc/io_mapping/set{type}ByBit"] = b =>
            {
                if (!Robot.Outputs.Contains(type)) throw new RpcError(AlarmService.InvalidParameter);
                bits[Bit(bits, b["param"]["value"][0])] = (int)b["param"]["value"][1];
                return null;
            };
        }
    }

    private static int Index(JToken index) => (int)index >= 1 ? (int)index : throw new RpcError(AlarmService.InvalidParameter);

    private static int Bit(int[] bits, JToken index) => (int)index >= 1 && (int)index < bits.Length ? (int)index : throw new RpcError(AlarmService.InvalidParameter);

    private static JObject Held(Dictionary<int, JObject> registers, int index) =>
        registers.TryGetValue(index, out var register) ? register : throw new RpcError(AlarmService.NotFound);

    private static object Store(Dictionary<int, JObject> registers, JObject register, int index, bool adding)
    {
        if (registers.ContainsKey(Index(index)) == adding) throw new RpcError(adding ? AlarmService.InvalidParameter : AlarmService.NotFound);
        registers[index] = register;
        return null;
    }

    private static object ReadModbus(Dictionary<int, int> registers, JObject arg)
    {
        int offset = Offset(arg);
        return new { value = Enumerable.Range(offset, (int)arg["num"]).Select(i => registers.GetValueOrDefault(i)).ToArray() };
    }

    private static object WriteModbus(Dictionary<int, int> registers, JObject arg)
    {
        int offset = Offset(arg);
        foreach (var (value, i) in arg["values"].Select((v, i) => ((int)v, i))) registers[offset + i] = value;
        return null;
    }

    private static int Offset(JObject arg) => (int)arg["offset"] is >= 0 and < 65536 ? (int)arg["offset"] : throw new RpcError(AlarmService.InvalidParameter);
}
