namespace Lanvilia.IR.Types
{
    /// <summary>
    /// Summary entry for one coordinate system, identified by its ID within a coordinate-system
    /// group.
    /// </summary>
    public class CoordSummary
    {
        /// <summary>
        /// 坐标系ID号
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 坐标系名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 坐标系注释
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// 坐标系组ID
        /// </summary>
        public int GroupId { get; set; }
    }
}
