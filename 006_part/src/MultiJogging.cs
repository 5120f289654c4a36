using System;
using System.Threading;

using Lanvilia.IR;//Restful API客户端命名空间

#region 功能函数说明
//点动操作,多轴联动
//接口:
//Lanvilia.IR.StatusCode MultiAxisJog(JogItem[] items, int mask)
//联动的返回值:Lanvilia.IR.StatusCode
//HTTP API:stateinterface/multiaxisjog  
//HTTP API:stateinterface/stopjog
//接口参数:
//JogItem[] items
//public JogItem[] Items { get; set; } [{"Speed":50, "Axis":3, "Dir":-1, "Coord":3}, {"Speed":50, "Axis":2, "Dir":-1, "Coord":3}] 【6轴默认6 要运动需要哪几个轴先定义，没有定义的是其他轴都不运动】
//public int GroupId { get; set; } =1；  //预留给多组坐标系运动
//public int Mask { get; set; } 【0】客户端下发   这个是当前需要进行运动的轴【字节的bit用1表示轴运动，0表示轴不运动，初始值：0 】；
//Return:
//public int Flags { get; set; }    //如果需要某个轴需要同时动需要发1 ，需要间隔轴动连续发指令的状态在Flag 里面赋值，控制器内部组合指令成为串行序列空间运动，完成机器人的平滑轨迹运动输出；
//Flags[i]：为第i！个轴的ID，当前Flags[i]要和上一次指令的Flags[i]不同才能构成轴序列，否则就认为是并行拼接
//public int Mask { get; set; }     //返回机器人的轴运动情况，返回值表示的含义同Mask的定义强相关，Mask是客户端发送，Flags是服务器端返回
#endregion

public class MultiJogging
{
    /// <summary>
    /// Sends one multi-axis jog for joint axis 2 and always returns Success, whatever the
    /// controller answered. The useLocalProxy argument is never read.
    /// </summary>
    public static StatusCode Run(string controllerIP, bool useLocalProxy = true)
    {
        IRCPInterface.Config = new IRClientConfig()
        {
            LocalHost = false, //true - 基于PC 客户端 调用, false - 基于镜像系统里的IR，用代理
            ServerIp = controllerIP, // Lanvilia控制器IP 地址

        };

        //Jogging - 点动服务
        //  Jogging 实现对机器人的手动移动操作，
        //  支持多种坐标系（连续动作、单步动作等）下在任意轴方向上对机器人进行运动操作
        #region Jogging测试 （机器人对象）[配置参考：1机器人1工件坐标系；1机器人多个工件坐标系；] 

        #region c、MultiJog 启动多轴点动运动（配置轴[不连续]+关键帧时间，以自动序列排列）
        // 功能: 机器人点动--启动多轴点动（间隔轴同步输送，物理同时到达，不同时间开始运动，一次构建空间运转轨迹，最优，极少）
        //items = 配置轴+速度+方向（坐标系使用全地址写法）
        //mask = 定义的 轴数+选择定义运动的轴编号+1 = 上面定义轴对应轴数 04=3 0100=3 001100
        {
            Console.WriteLine($"修改速度，可以使运动速度变快或变慢");
            Console.WriteLine($"三种点动模式使用方式：限位用时间来限制、限位用距离来限制、无限位\n");
            IRCPInterface.InterfaceHTTP.SetMotorPowerOn(true);
            // Only axes listed in items move; the array here holds a single entry, so every other
            // axis stays still.
            JogItem[] p = new JogItem[1];
            p[0] = new JogItem
            {
                Speed = 10,
                Axis = 2,
                Dir = -1,
                Coord = (int)ECoordinateType.EJoint
            };
            // Bit 1 set (value 2) selects the second axis, matching Axis = 2 above. Moving axes 2
            // and 3 together would need both items and mask 0b0110.
            int nMask = 0b0010;//二进制：0x02
            // Returns at once; the motion runs while the thread sleeps below.
            StatusCode nReturnStatus = IRCPInterface.InterfaceHTTP.MultiAxisJog(p, nMask);
            if (nReturnStatus != StatusCode.Success)
            {
                Console.WriteLine("指令失败！");
            }
            if (nReturnStatus == StatusCode.Success)
            {
                Console.WriteLine("指令已下达，请看机器人是否真的运动了...");
            }
            //线程暂停1秒-可以看2轴向负方向连续运动1秒
            Thread.Sleep(1000);
        }
        #endregion
        return StatusCode.Success;
        #endregion
    }
}
