using Lanvilia.IR;
using System.Runtime.CompilerServices;

public class Test
{
    public async static Task Main()
    {
        Lanvilia.IR.Arm arm = new Lanvilia.IR.Arm();
        // Connects to a controller on this same machine in motion mode.
        StatusCode statuscode = await arm.ConnectAsync("127.0.0.1", ConnectType.MOTION);

        // Any status other than Success ends the program early, so the success message prints only
        // after a connection.
        if (StatusCode.Success != statuscode)
        {
            Console.WriteLine("Connect failed! {0}", statuscode);
            return;
        }
        Console.WriteLine("Connect success!");
    }
}
