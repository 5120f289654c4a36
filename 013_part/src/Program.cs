/*
 * Main references both test classes' types but calls neither Run method.
 */
using Lanvilia.IR.Runtime.UserProg;
internal class Program
{
    static void Main()
    {
        System.GC.KeepAlive(typeof(TFCoordinateTest));
        System.GC.KeepAlive(typeof(UFCoordinateTest));
    }
}
