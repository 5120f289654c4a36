/*
 * Connects and logs on, then queries the arm for three robot-state flags (driver on, emergency
 * stop, guard stop) and prints each as a labelled line, returning SC_OK only when every step
 * succeeds.
 */
using Lanvilia.IR;
using Lanvilia.IR.A1Plus.ClientAPI;

public class GetRobotState
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        try
        {
            StatusCode status1 = ArmGroupController.ConnectToController(controllerIP);
            StatusCode status2 = ArmGroupController.Logon(useLocalProxy);
            // Connect status is checked before logon status, though both calls have already run.
            if (status1 != StatusCode.SC_OK)
            {
                return status1;
            }
            if (status2 != StatusCode.SC_OK)
            {
                return status2;
            }

            Arm arm = Arm.GetSingleton();
            StatusCode status = arm.GetRobotState(
                out bool bDriverOn,
                out bool bEmergencyStop,
                out bool bGuardStop);

            // On a failed query, the status is returned unchanged and nothing is printed.
            if (status != StatusCode.SC_OK) {  return status; }

            Console.WriteLine(
                $"DriverOn: {bDriverOn}\n" +
                $"EmergencyStop: {bEmergencyStop}\n" +
                $"GuardStop: {bGuardStop}");

            return StatusCode.SC_OK;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"GetRobotState Exception: {ex}");
            return StatusCode.SC_JAVA_EXCEPTION;
        }
    }
}
