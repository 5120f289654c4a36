/*
 * Connects and logs on, fetches the arm's version string and prints it after the prefix "V: ".
 */
using Lanvilia.IR;
using Lanvilia.IR.A1Plus.ClientAPI;

public class GetVersion
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        try
        {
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

            // Any non-OK result of the version query is collapsed into SC_JAVA_EXCEPTION, so the
            // caller cannot tell it apart from a thrown exception.
            if (Arm.GetSingleton().GetVersion(out string V) != StatusCode.SC_OK)
            {
                return StatusCode.SC_JAVA_EXCEPTION;
            }

            Console.WriteLine($"V: {V}");

            return StatusCode.SC_OK;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"GetVersion Exception: {ex}");
            return StatusCode.SC_JAVA_EXCEPTION;
        }
    }
}
