/*
 * Sends a six-element double array named model_pose to the SetModelPose service of
 * CN_CrossCompile_Example_A0iPlugin through an ICrossCompile client and returns only the call's
 * status code.
 */
using System.Collections.Generic;
using Lanvilia.IR.A0iPlugin.CrossCompile;
using Lanvilia.IR.A0iPlugin.CrossCompile.CrossCompile;

namespace Lanvilia.IR.Project
{
    public class CallService
    {
        public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
        {
            // The using declaration disposes the client when Run exits, which is after the service
            // call completes.
            using var client = ProxyFactory.CreateInstance<ICrossCompile>(controllerIP, useLocalProxy);

            var inputList = new IR_List();

            inputList.List.Add(new IR_FieldValue()
            {
                Name = "model_pose",
                Value = new double[] { 14, 18, -9, 26, -11, -21 }
            });

            (var statusCode, var outDict) = client.RunService("CN_CrossCompile_Example_A0iPlugin", "SetModelPose", inputList);

            // The returned dictionary outDict is not read here.
            return statusCode;
        }
    }
}
