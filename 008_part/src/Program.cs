/*
 * Runs both samples in turn against one controller, then waits for Enter.
 */
using System;
using Lanvilia.IR.SubPub;
using Lanvilia.IR;
class Program
{
    static void Main()
    {
        CallbackReceiving.Run("10.42.0.101", true);
        PollingReceiving.Run("10.42.0.101");

        Console.ReadLine();
    }
}
