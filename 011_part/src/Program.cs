/*
 * Calls OfflineTrajectory.Run on the loopback address with the proxy flag set, and discards the
 * returned StatusCode.
 */
using Lanvilia.IR.Controller;
class Program
{
    static void Main()
    {
        
        OfflineTrajectory.Run("127.0.0.1", true);
    }
}
