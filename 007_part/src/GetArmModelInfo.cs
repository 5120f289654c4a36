/*
 * Connects and logs on to the controller, then reads the arm's model name, model ID and
 * configuration file and prints each on its own line. Each step returns early with its own non-OK
 * status.
 */
using Lanvilia.IR;
using Lanvilia.IR.A1Plus.ClientAPI;

public class GetArmModelInfo
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        try
        {
            StatusCode status1 = ArmGroupController.ConnectToController(controllerIP);
            // Both calls run before either result is checked, so logon is attempted even after a
            // failed connect, and the connect status is reported first.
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
            // Nothing is printed unless this query returns SC_OK.
            StatusCode status3 = arm.GetModelInfo(out string model_name, out string model_id, out string configure_file);
            if (status3 != StatusCode.SC_OK)
            {
                return status3;
            }

            Console.WriteLine("Model Name: " + model_name);
            Console.WriteLine("Model ID: " + model_id);
            Console.WriteLine("Configure File: " + configure_file);

            return StatusCode.SC_OK;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"GetArmModelInfo Exception: {ex}");
            return StatusCode.SC_JAVA_EXCEPTION;
        }
    }
}
