using Lanvilia.IR.Types;

namespace Lanvilia.IR.Trajectory
{
    /// <summary>
    /// Run these steps in order: set the trajectory file, prepare the data, then execute it. A CSV
    /// file is converted first, and its status can be checked with CheckTransformStatus.
    /// </summary>
    public interface ITrajectory
    {
        /// <summary>
        /// 设置离线轨迹文件
        /// </summary>
        /// <param name="path"></param>
        StatusCode SetOffLineTrajectoryFile(string path);

        /// <summary>
        /// 准备离线轨迹数据
        /// </summary>
        StatusCode PrepareOfflineTrajectory();
        
        /// <summary>
        /// 执行离线轨迹数据
        /// </summary>
        StatusCode ExecuteOfflineTrajectory();

        /// <summary>
        /// 将csv格式文件转化为trajectory格式文件
        /// </summary>
        /// <param name="fileName"></param>
        (string, StatusCode) TransformCsvToTrajectory(string fileName);

        /// <summary>
        /// 检查转换状态
        /// </summary>
        /// <param name="fileName"></param>
        (TransformState, StatusCode) CheckTransformStatus(string fileName);
    }
}
