/*
 * Runs the top-alarm, active-alarm and reset calls in that order against one controller address,
 * ignoring the status each returns.
 */
using System;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;
using Lanvilia.IR.A1x.WebApi.Client;
using A1x = Lanvilia.IR.A1x.Abstractions.Alarm;
namespace Alarm
{
    class Program
    {
        static void Main() {
            // Please input the IP of robot
            String controllerIP = "127.0.0.1";
            // False overrides the default of true in each Run method.
            var useLocalProxy = false;
            GetTopAlarm.Run(controllerIP, useLocalProxy);
            GetAllActiveAlarms.Run(controllerIP, useLocalProxy);
            ResetAlarms.Run(controllerIP, useLocalProxy);
        }
       
    }
}
