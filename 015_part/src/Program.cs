using Lanvilia.IR;
using System.Runtime.CompilerServices;

public class Test
{
    public async static Task Main()
    {
        Arm arm = new Arm("127.0.0.1", false);
        // Connects directly (no local proxy) to a controller on this same machine.
        StatusCode statuscode = await arm.Connect();

        // Any status other than OK ends the program early, so the success message prints only
        // after a connection.
        if (StatusCode.OK != statuscode)
        {
            Console.WriteLine("Connect failed! {0}", statuscode);
            return;
        }
        Console.WriteLine("Connect success!");
    }
}
