/*
 * Calls ToogleServiceState for CN_CrossCompile_Example_A0iPlugin and returns that call's status
 * code directly.
 */
using Lanvilia.IR.A0iPlugin.CrossCompile;
using Lanvilia.IR.A0iPlugin.CrossCompile.CrossCompile;

namespace Lanvilia.IR.Project
{
    public class Toggle
    {
        public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
        {
            using var client = ProxyFactory.CreateInstance<ICrossCompile>(controllerIP, useLocalProxy);

            // The client is disposed only after this return value has been computed.
            return client.ToogleServiceState("CN_CrossCompile_Example_A0iPlugin");
        }
    }
}
