/*
 * Records an extension's runtime status: whether it is enabled, whether it is running, and its
 * container id and port.
 */
namespace Lanvilia.IR.Extension
{
    public class ExtensionState
    {
        public bool Enabled { get; set; }
        public bool IsRunning { get; set; }
        public string ContainerId { get; set; }
        public int Port { get; set; }

        /// <summary>
        /// When containerId and port are omitted, they default to "" and 0. Enabled and IsRunning
        /// are stored independently, and no rule ties them together.
        /// </summary>
        public ExtensionState(bool enabled,bool isRunning,string containerId="",int port=0)
        {
            Enabled = enabled;
            IsRunning = isRunning;
            ContainerId = containerId;
            Port = port;
        }

        public override string ToString()
        {
            return $"Enabled={Enabled}, IsRunning={IsRunning}, ContainerId={ContainerId}, Port={Port}";
        }
    }
}
