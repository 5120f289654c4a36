/*
 * Connects and logs on, reads the arm's servo state, then reads an axis number from the console
 * and prints whether that axis's servo is active.
 */
using Lanvilia.IR;
using Lanvilia.IR.A1Plus.ClientAPI;

public class GetServoState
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

            // A failed read is reported as SC_JAVA_EXCEPTION rather than as the status the call
            // returned.
            if (Arm.GetSingleton().GetServoState(out ServoState servoState) != StatusCode.SC_OK)
            {
                return StatusCode.SC_JAVA_EXCEPTION;
            }

            // Input that is not an integer returns SC_ARGUMENT_INVALID before anything is printed;
            // otherwise the number indexes bServoActive.
            if (!int.TryParse(Console.ReadLine(), out int axis))
            {
                return StatusCode.SC_ARGUMENT_INVALID;
            }

            Console.WriteLine($"Servo State: {servoState.bServoActive[axis]}");

            return StatusCode.SC_OK;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"GetServoState Exception: {ex}");
            return StatusCode.SC_JAVA_EXCEPTION;
        }
    }
}
