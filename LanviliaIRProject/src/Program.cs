/*
 * Entry point that runs the four demos in order against one controller address. Each demo creates
 * and disposes its own client, and their status codes are discarded.
 */
using Lanvilia.IR.A0iPlugin.CrossCompile;
using Lanvilia.IR.A0iPlugin.CrossCompile.CrossCompile;

namespace Lanvilia.IR.Project
{
    internal class Program
    {
        private static void Main()
        {
            // 设置所使用的控制器IP
            var controllerIP = "127.0.0.1";
            // Handed unchanged through each demo's Run to ProxyFactory.CreateInstance.
            var useLocalProxy = true;

            // 数据通讯
            CallService.Run(controllerIP, useLocalProxy);
            Get.Run(controllerIP, useLocalProxy);

            // 提供列表实例
            GetList.Run(controllerIP, useLocalProxy);
            // 切换服务状态
            Toggle.Run(controllerIP, useLocalProxy);
        }
    }
}
