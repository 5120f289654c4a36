namespace Lanvilia.IR.Types
{
    /// <summary>
    /// 表示单连杆的DH参数
    /// </summary>
    public class DHparam
    {
        /// <summary>
        /// 连杆编号
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// 连杆的长度
        /// </summary>
        public double a { get; set; }
        /// <summary>
        /// 连杆的扭转角度
        /// </summary>
        public double alpha { get; set; }
        /// <summary>
        /// 连杆偏距
        /// </summary>
        public double d { get; set; }
        /// <summary>
        /// 关节变量偏置
        /// </summary>
        public double offset { get; set; }

        /// <summary>
        /// DHparam构造函数
        /// </summary>
        /// <param name="id">连杆编号</param>
        /// <param name="d">连杆偏距</param>
        /// <param name="a">连杆的长度</param>
        /// <param name="alpha">连杆的扭转角度</param>
        /// <param name="offset">关节变量偏置</param>
        public DHparam(int id, double d, double a, double alpha, double offset)
        {
            this.id = id;
            this.a = a;
            this.alpha = alpha;
            this.d = d;
            this.offset = offset;
        }
    }
}
