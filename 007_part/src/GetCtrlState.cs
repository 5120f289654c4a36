/*
 * Connects and logs on to the controller, then reads the arm's control state (whether it is
 * calibrated, its CtrlState value and an error flag) and prints them on three lines.
 */
using Lanvilia.IR;
using Lanvilia.IR.A1Plus.ClientAPI;

public class GetCtrlState
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        try
        {
            StatusCode status1 = ArmGroupController.ConnectToController(controllerIP);
            // Logon is attempted regardless of the connect result, and a connect failure is
            // reported before a logon failure.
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
            StatusCode status = arm.GetCtrlState(out bool is_calibrated, out CtrlState state, out bool error);
            if (status != StatusCode.SC_OK)
            {
                return status;
            }

            Console.WriteLine(
                $"Is Calibrated: {is_calibrated}\n" +
                $"State: {state}\n" +
                $"Error: {error}");

            return StatusCode.SC_OK;
        }
        catch (Exception ex)
        {
            // Any exception is printed with its details and reported as SC_JAVA_EXCEPTION.
            Console.WriteLine($"GetCtrlState Exception: {ex}");
            return StatusCode.SC_JAVA_EXCEPTION;
        }
    }
}
