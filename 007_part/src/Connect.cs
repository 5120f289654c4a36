/*
 * Connects to the controller at the given address, then logs on, and reports one status for both
 * steps.
 */
using Lanvilia.IR;
using Lanvilia.IR.A1Plus.ClientAPI;

public class Connect
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        try
        {
            StatusCode status1 = ArmGroupController.ConnectToController(controllerIP);
            StatusCode status2 = ArmGroupController.Logon(useLocalProxy);

            // Logon runs even if connecting failed, and a connect failure takes precedence over
            // the logon result.
            return status1 != StatusCode.SC_OK ? status1 : status2;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Connect Exception: {ex}");
            return StatusCode.SC_JAVA_EXCEPTION;
        }
    }
}
