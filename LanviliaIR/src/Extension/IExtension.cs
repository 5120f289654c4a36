/*
 * Lists extensions, gets or toggles one by name, and calls a named command on it with a
 * string-keyed parameter dictionary, returning an untyped result.
 */
using System.Collections.Generic;
using Lanvilia.IR.Types;
namespace Lanvilia.IR.Extension
{
    public interface IExtension
    {
        (List<ExtensionInfo>, StatusCode) GetList();
        (ExtensionInfo, StatusCode) Get(string name);
        StatusCode Toggle(string name);
        (object,StatusCode) CallService(string name, string command, Dictionary<string, object> param);
    }
}
