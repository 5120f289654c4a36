/*
 * Pairs an extension's descriptive metadata with its runtime state. It is built either from two
 * ready-made objects or from a dynamic object whose extension and state members are read one by
 * one, and ToString shows both parts on indented lines.
 */
namespace Lanvilia.IR.Extension;

/// <summary>
/// 应用程序包信息（扩展包 + 状态）
/// </summary>
public class ExtensionInfo
{
    /// <summary>
    /// 应用程序包基础信息
    /// </summary>
    public ExtensionBaseInfo Extension { get; set; }
    
    /// <summary>
    /// 应用程序包状态
    /// </summary>
    public ExtensionState State { get; set; }
    
    public ExtensionInfo(ExtensionBaseInfo extension, ExtensionState state)
    {
        Extension = extension;
        State = state;
    }
    
    /// <summary>
    /// Every member access and cast on data is bound at runtime, so a missing member or an
    /// unconvertible value fails here rather than at compile time.
    /// </summary>
    public ExtensionInfo(dynamic data)
    {
        // The values are passed by position, so their order must match the constructor's parameter
        // order.
        Extension = new ExtensionBaseInfo(
            (string)data.extension.name,
            (string)data.extension.author,
            (string)data.extension.type,
            (string)data.extension.scriptLang,
            (string)data.extension.description,
            (string)data.extension.version,
            (string)data.extension.contact,
            (string)data.extension.copyright,
            (string)data.extension.license,
            (string)data.extension.entry,
            (string)data.extension.url
        );
        State = new ExtensionState(
            (bool)data.state.enabled,
            (bool)data.state.isRunning,
            (string)data.state.containerId,
            (int)data.state.port
        );
    }
    
    /// <summary>
    /// The nested parts appear through their own ToString results.
    /// </summary>
    public override string ToString()
    {
        return $"ExtensionInfo(\n" +
                $"  Extension: {Extension},\n" +
                $"  State: {State}\n" +
                $")";
    }
}
