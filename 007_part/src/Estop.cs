/*
 * Connects and logs on to the controller, then triggers an emergency stop on the arm singleton,
 * returning the first non-OK status in that order.
 */
using Lanvilia.IR;
using Lanvilia.IR.A1Plus.ClientAPI;

public class Estop
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        try
        {
            StatusCode status1 = ArmGroupController.ConnectToController(controllerIP);
            StatusCode status2 = ArmGroupController.Logon(useLocalProxy);

            // Estop is called only when both connect and logon returned SC_OK.
            return status1 != StatusCode.SC_OK
                  ? status1
                  : status2 != StatusCode.SC_OK
                  ? status2 : Arm.GetSingleton().Estop();
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Estop Exception: {ex}");
            return StatusCode.SC_JAVA_EXCEPTION;
        }
    }
}
