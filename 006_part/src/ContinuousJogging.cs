using System;
using System.Threading;

using Lanvilia.IR;//Restful API客户端命名空间


#region 功能函数说明
//连续操作,瞬时响应
//	持续的JOG运动(点动)指：
//	客户端非常快的，以恒定的频率的发起点动运动请求，比如间隔20毫秒，收到点动请求后，控制器会执行2倍发送频率时间的运动后停止，最终达到持续点动效果。
//	机器人持续的JOG运动，客户端发送间隔是可调的，推荐值为20毫秒，最快发送频率为10毫秒，请求的响应是即时响应，1毫秒可完成响应，不存在请求等待情况，所以可极大的2倍的实现快速响应。动作时长可调，常用为30毫秒到50毫秒。
//接口:
//Lanvilia.IR.StatusCode Jog(int groupId, int coord, int addr, int dir, double speed)
//接口返回值:Lanvilia.IR.StatusCode
//HTTP API:stateinterface/axisjog/ 
//接口参数:
//int groupId 组号 0：机器人1；  后续扩展
//int coord  坐标系 1-JOINT 2-BASE 3-TOOL  4-USER 
//int addr     轴号 1-6 
//int dir   方向 -1 负方向 1正方向
//double speed   运动速度 JOINT范围是10-100,其他坐标系范围是1-2500
//例子：持续点动运动
#endregion

public class ContinuousJogging
{
    /// <summary>
    /// Sends one continuous jog request on tool axis 3 and returns Success even when the controller
    /// rejected it, so callers must read the printed message. The useLocalProxy argument is never
    /// read.
    /// </summary>
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        // Replaces the shared static client config, so every later InterfaceHTTP call in the
        // process goes to this controllerIP.
        IRCPInterface.Config = new IRClientConfig()
        {
            LocalHost = false, //true - 基于PC 客户端 调用, false - 基于镜像系统里的IR，用代理
            ServerIp = controllerIP, // Lanvilia控制器IP 地址
         
        };
            
        //Jogging - 点动服务
        //  Jogging 实现对机器人的手动移动操作，
        //  支持多种坐标系（连续动作、单步动作等）下在任意轴方向上对机器人进行运动操作
        #region Jogging测试 （机器人对象）[配置参考：1机器人1工件坐标系；1机器人多个工件坐标系；] 

        #region b、Jog 启动点动运动																										
        // 功能:机器人点动--Axis启动点动（基于：当前选中坐标系）
        // groupId : 组； coord : 坐标系； addr : 轴ID;  dir : 方向;   speed : 速度
        {
            Console.WriteLine($"修改速度，可以使运动速度变快或变慢");
            Console.WriteLine($"三种点动模式使用方式：限位用时间来限制、限位用距离来限制、无限位\n");
            // Motor power must be on before any jog request is sent; the returned status is not
            // checked.
            IRCPInterface.InterfaceHTTP.SetMotorPowerOn(true);
            var nRet = StatusCode.Success;
            //Speed:持续点动，不受位置限制的点动（瞬时响应），1-2500
            var nStatus = IRCPInterface.InterfaceHTTP.Jog(groupId:1,
                                                    coord: 3,//工具坐标
                                                    addr: 3,//第3个关节轴
                                                    dir: -1,// - 1 是负方向
                                                    speed: 50);// 速度
            // The status is compared with Success in both directions, so exactly one of the two
            // messages is printed.
            if(nRet != nStatus)
            {
                Console.WriteLine("指令失败！");
            }
            Console.WriteLine("Jog-限时运动，2倍的JOG时长，当时长为50毫秒时，实际运动100毫秒");
            if (nRet == nStatus)
            {
                Console.WriteLine("指令已下达，请看机器人是否真的运动了...");
            }
            //线程暂停1秒-可以看3轴会非常大的向负方向连续运动1秒
            Thread.Sleep(1000);
        }
        #endregion
        return StatusCode.Success;
        #endregion
    }
}
