/*
 * Connects and logs on, then asks the arm to switch its servos on with OpType.SETON and returns
 * the status of that request.
 */
using Lanvilia.IR;
using Lanvilia.IR.A1Plus.ClientAPI;

public class ServoOperation
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        try
        {
            StatusCode status1 = ArmGroupController.ConnectToController(controllerIP);
            StatusCode status2 = ArmGroupController.Logon(useLocalProxy);
            // A connect failure wins over a logon failure, and both calls run before either is
            // checked.
            if (status1 != StatusCode.SC_OK)
            {
                return status1;
            }
            if (status2 != StatusCode.SC_OK)
            {
                return status2;
            }

            Arm arm = Arm.GetSingleton();
            StatusCode status = arm.ServoOperation(OpType.SETON);

            if (status != StatusCode.SC_OK)
            {
                return status;
            }

            return status;
        }
        catch (Exception ex)
        {
            // Exceptions from any step are printed with their details and mapped to
            // SC_JAVA_EXCEPTION.
            Console.WriteLine($"ServoOperation Exception: {ex}");
            return StatusCode.SC_JAVA_EXCEPTION;
        }
    }
}
