/*
 * Queries the controller's IO infos through GetIOInfos and prints each entry's host, port and
 * type. It then prints the count that the call reported and returns the status code.
 */
using System;
using Lanvilia.IR.A0iPlugin.CrossCompile.CrossCompile;
using Lanvilia.IR.A0iPlugin.CrossCompile;

namespace Lanvilia.IR.Project
{
    public class GetList
    {

        public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
        {
            using var client = ProxyFactory.CreateInstance<ICrossCompile>(controllerIP, useLocalProxy);

            (var statusCode, var list, var count) = client.GetIOInfos();

            foreach(var info in list)
            {
                Console.WriteLine($"Host: {info.Host}, Port: {info.Port}, Type: {info.Type} ");
            }
            // The count is taken from GetIOInfos itself rather than computed from list.
            Console.WriteLine($"Count:{count}");
            return statusCode;
        }
    }
}
