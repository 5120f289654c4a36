/*
 * Connects to a controller at the given IP, lists its task names on the debug output, starts
 * execution, then disconnects and returns the start status. If API init fails, that status is
 * returned at once and none of the later calls run. Otherwise the caller gets StartExecution's
 * status, even when the disconnect fails.
 */
using Lanvilia.IR;
using Lanvilia.IR.A1Mini;
using static Lanvilia.IR.A1Mini.ToStringMethods;
using System.Diagnostics;

public class ExecuteBasScript
{
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {

        //create a new instance of the lanvilia controller object
        LanviliaController controller = new LanviliaController(controllerIP);

        //connect to the controller IP and initialize the API
        StatusCode status = controller.APIInit();
        // A nonzero ErrorID means init failed, so the method exits before any other controller
        // call.
        if (status.ErrorID != 0)
            return status;

        var alarmStatus = controller.GetCurrentAlarmStatus("0");

        bool reset = controller.Reset();

        Debug.WriteLine("Available tasks are listed below:");

        var tasks = controller.ListTaskName();
        foreach (TaskQueryObject taskObj in tasks.Data)
        {
            Debug.WriteLine($"Task {taskObj.TaskID}: {taskObj.TaskName}");
        }

        Debug.WriteLine("Starting execution...");
        status = controller.StartExecution();

        if (status.ErrorID != 0)
        {
            // This one ID gets its own message, but the nonzero status is still returned
            // unchanged.
            if (status.ErrorID == -100072)
            {
                Debug.WriteLine("Execution already in progress!");
            }
            else
            {
                Debug.WriteLine("Error starting execution! - " + StatusCodeToString(status.ErrorID) +
                                "\nFor error ID" + status.ErrorID);
            }
        }
        else
        {
            Debug.WriteLine("Execution Started");
        }

        //disconnect from the robot
        if (controller.Disconnected() == false)
            Debug.WriteLine("Disconnect Failed");

        return status;
    }
}
