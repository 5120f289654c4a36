using System;
using System.Threading;
using Lanvilia.IR;//Restful API客户端命名空间

#region 功能函数说明
//单步操作,瞬时响应
//接口:
//Lanvilia.IR.StatusCode StepJog(int groupId, int coord, int addr, int dir, double speed, double distance)
//接口返回值:Lanvilia.IR.StatusCode
//HTTP API:stateinterface/stepjog/  
//接口参数:
//int groupId  组号 当前参数目前预留，只有0和1 3种坐标系基于机器人组
//int coord   坐标系 1-JOINT 2-BASE 3-TOOL  4-USER
//int addr        轴号 1-6 
//int dir      方向 -1 负方向 1正方向
//double speed   运动速度 JOINT范围是10-100,其他坐标系范围是1-2500
//double distance   运动距离
//例子：单轴单步运动
#endregion
public class StepJogging
{
    /// <summary>
    /// Sends one step jog that moves tool axis 3 by a fixed distance, then returns Success
    /// regardless of the controller's reply. The useLocalProxy argument is never read.
    /// </summary>
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        IRCPInterface.Config=new IRClientConfig()
        {
            LocalHost = false, //true - 基于PC 客户端 调用, false - 基于镜像系统里的IR，用代理
            ServerIp = controllerIP, // Lanvilia控制器IP 地址

        };
     

        //Jogging - 点动服务
        //  Jogging 实现对机器人的手动移动操作，
        //  支持多种坐标系（连续动作、单步动作等）下在任意轴方向上对机器人进行运动操作
        #region Jogging测试 （机器人对象）[配置参考：1机器人1工件坐标系；1机器人多个工件坐标系；] 

        #region d、StepJog 启动单步点动运动（动作时长往往极小，50MS以内...响应）
        // 功能: 机器人点动--启动单步点动
        // groupId : 组； coord : 坐标系； addr : 轴ID;  dir : 方向;   speed : 速度
        {
            Console.WriteLine($"验证修改了Speed速度，可以使运动速度变快");
            Console.WriteLine($"验证修改了Distance距离，可以使运动变得更远...\n");
            IRCPInterface.InterfaceHTTP.SetMotorPowerOn(true);
            var nRet = StatusCode.Success;
            // Arguments are group, coordinate system, axis, direction, speed and distance. Speed
            // 10 in tool coordinates lies within the documented 1 to 2500 range.
            var nStatus = IRCPInterface.InterfaceHTTP.StepJog(1,//组号
                            (int)ECoordinateType.ETool,//坐标系
                            3,//轴号 - 轴序
                            1,//方向
                            10,//速度
                            10);//距离  
            if(nRet != nStatus)
            {
                Console.WriteLine("指令失败！");
            }
      
            Console.WriteLine("Jog-Step+限距运动，该指令距离限制运动距离");
            if (nRet == nStatus)
            {
                Console.WriteLine("指令已下达，请看机器人是否真的运动了...");
            }
            //线程暂停0.5秒-等待3轴向正方向完成单步运动
            Thread.Sleep(500);
        }
        #endregion
        return StatusCode.Success;
        #endregion

    }
}
