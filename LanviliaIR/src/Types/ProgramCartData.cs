/*
 * Cartesian data tied to the numbers Uf and Tf, which stay at -1 until assigned.
 */
namespace Lanvilia.IR.Types
{
    public class ProgramCartData
    {
        public BaseCartData BaseCart { get; set; }
        public int Uf { get; set; }
        public int Tf { get; set; }

        public ProgramCartData()
        {
            BaseCart = new BaseCartData();
            Uf = -1;
            Tf = -1;
        }

        /// <summary>
        /// Tf prints before Uf, followed by the base position and posture text.
        /// </summary>
        public override string ToString() => $"\"tf\": {Tf}, \"uf\": {Uf}, {BaseCart}";
    }
}
