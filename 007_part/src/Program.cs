using Lanvilia.IR;

internal class Program
{
    private static void Main()
    {
        // To run this code, set the variable below to the IP address of the P20
        // In case the program is not run on the P20 set the variable below to false
        const string controller_IP = "192.168.1.11";
        // Passed to Logon in every example; the comment above says to set it to false when not
        // running on the P20.
        const bool useLocalProxy = true;

        //ClientAPI Examples
        Connect.Run(controller_IP, useLocalProxy);
        GetArmModelInfo.Run(controller_IP, useLocalProxy);
        GetVersion.Run(controller_IP, useLocalProxy);

        //Internal Examples
        GetRobotState.Run(controller_IP, useLocalProxy);
        // Servos are switched on before their state is read below, and the emergency stop follows
        // after that.
        ServoOperation.Run(controller_IP, useLocalProxy);
        GetServoState.Run(controller_IP, useLocalProxy);
        GetCtrlState.Run(controller_IP, useLocalProxy);
        Estop.Run(controller_IP, useLocalProxy);
        SwitchLedLight.Run(controller_IP, useLocalProxy);
        // Each key other than 'q' reconnects, logs on again and repeats the status-light switch;
        // the return codes are ignored.
        while (true)
        {
            if (Console.ReadKey().KeyChar == 'q')
            {
                break;
            }
            SwitchLedLight.Run(controller_IP, useLocalProxy);
        }


    }
}
