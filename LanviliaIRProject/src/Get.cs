/*
 * Calls the GetModelProp service of CN_CrossCompile_Example_A0iPlugin with a single model_id field
 * and prints every key/value pair of the returned dictionary to the console. It then returns the
 * status code from that call.
 */
using Lanvilia.IR.A0iPlugin.CrossCompile;
using Lanvilia.IR.A0iPlugin.CrossCompile.CrossCompile;
using System;

namespace Lanvilia.IR.Project
{
    public class Get
    {
        /// <summary>
        /// 演示如何调用自定义服务 - 调用自定义服务时请务必安装在控制器上 - 自动化/自定义服务/CN_CrossCompile_Example_A0iPlugin 
        /// </summary>
        /// <param name="controllerIP">控制器IP</param>
        public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
        {
            // 获取程序集 - 进行中转 - 这样我们可以在这个地方进行拦截
            using var client = ProxyFactory.CreateInstance<ICrossCompile>(controllerIP, useLocalProxy);
            
            // 输入参数
            var inputList = new IR_List();
            // Only Name is set, so Value keeps whatever default IR_FieldValue gives it.
            inputList.List.Add(new IR_FieldValue() { Name = "model_id" });

            // 输出参数
            (var statusCode, var dict) = client.RunService("CN_CrossCompile_Example_A0iPlugin", "GetModelProp", inputList);

            // The dictionary is printed whatever statusCode holds, and each entry goes on its own
            // line as Key:Value.
            foreach (var item in dict)
            {
                Console.WriteLine($"{item.Key}:{item.Value}");
            }

            return statusCode;
        }
    }
}
