/*
 * Connects and logs on, then tells the arm to use a given IO port as its status light and returns
 * the status of that request.
 */
using Lanvilia.IR;
using Lanvilia.IR.A1Plus.ClientAPI;

public class SwitchLedLight
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        try
        {
            // Logon runs even when connecting fails, and the connect status is returned first.
            StatusCode status1 = ArmGroupController.ConnectToController(controllerIP);
            StatusCode status2 = ArmGroupController.Logon(useLocalProxy);
            if (status1 != StatusCode.SC_OK)
            {
                return status1;
            }
            if (status2 != StatusCode.SC_OK)
            {
                return status2;
            }

            Arm arm = Arm.GetSingleton();

            // Example: Switch to use IO 1 (device ID = 0, port ID = 0) as status light.
            StatusCode status = arm.SwitchLedLight(0, 0);

            if (status != StatusCode.SC_OK)
            {
                return status;
            }

            return status;
        }
        catch (Exception ex)
        {
            // A thrown exception is printed and reported as SC_JAVA_EXCEPTION instead of
            // propagating to the caller.
            Console.WriteLine($"SwitchLedLight Exception: {ex}");
            return StatusCode.SC_JAVA_EXCEPTION;
        }
    }
}
