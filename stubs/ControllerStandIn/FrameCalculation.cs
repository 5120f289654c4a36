// Part of the controller stand-in (see Controller.cs): the uf/tf calculation on port 5606,
// POST /uf_tf {"module": "calculate", "params": {"type": "tf"|"uf", "pose": [[x, y, z, c, b, a], ...]}}
// (angles in radians, rotation Rz(a)·Ry(b)·Rx(c)); it answers the frame in the same form.
//   tf: the tool offset that keeps the tool tip at one point in every pose (least squares over
//       pose pairs; a direction the poses do not constrain stays 0).
//   uf: origin at the first point, X towards the second, the XY plane through the third.
using Newtonsoft.Json.Linq;

namespace StandIn;

public static class FrameCalculation
{
    public static object Call(JObject body)
    {
        var poses = body["params"]["pose"].ToObject<double[][]>();
        double[] frame = (string)body["params"]["type"] switch
        {
            "tf" when poses.Length >= 3 => Tool(poses),
            "uf" when poses.Length >= 3 => User(poses),
            _ => null,
        };
        return frame == null ? Controller.Envelope("calculate error", 1003) : Controller.Envelope(frame);
    }

    private static double[] Tool(double[][] poses)
    {
        // (R_i - R_j) t = p_j - p_i for every pair, solved through the normal equations.
        var m = new double[3, 3];
        var v = new double[3];
        for (int i = 0; i < poses.Length; i++)
            for (int j = i + 1; j < poses.Length; j++)
            {
                double[,] ri = Rotation(poses[i]), rj = Rotation(poses[j]);
                for (int row = 0; row < 3; row++)
                {
                    double rhs = poses[j][row] - poses[i][row];
                    for (int a = 0; a < 3; a++)
                    {
                        v[a] += (ri[row, a] - rj[row, a]) * rhs;
                        for (int b = 0; b < 3; b++) m[a, b] += (ri[row, a] - rj[row, a]) * (ri[row, b] - rj[row, b]);
                    }
                }
            }
        double[] t = Solve(m, v);
        return new[] { t[0], t[1], t[2], 0, 0, 0 };
    }

    private static double[] User(double[][] poses)
    {
        double[] origin = poses[0][..3];
        double[] x = Normalize(Sub(poses[1][..3], origin));
        double[] z = Normalize(Cross(x, Sub(poses[2][..3], origin)));
        if (x == null || z == null) return null;
        double[] y = Cross(z, x);
        // Columns x, y, z of the rotation as Rz(a)·Ry(b)·Rx(c).
        return new[] { origin[0], origin[1], origin[2], Math.Atan2(y[2], z[2]), Math.Asin(-x[2]), Math.Atan2(x[1], x[0]) };
    }

    private static double[,] Rotation(double[] pose)
    {
        double c = pose[3], b = pose[4], a = pose[5];
        double ca = Math.Cos(a), sa = Math.Sin(a), cb = Math.Cos(b), sb = Math.Sin(b), cc = Math.Cos(c), sc = Math.Sin(c);
        return new[,]
        {
            { ca * cb, ca * sb * sc - sa * cc, ca * sb * cc + sa * sc },
            { sa * cb, sa * sb * sc + ca * cc, sa * sb * cc - ca * sc },
            { -sb, cb * sc, cb * cc },
        };
    }

    /// <summary>Gaussian elimination; an unknown without a usable pivot is left at 0.</summary>
    private static double[] Solve(double[,] m, double[] v)
    {
        var x = new double[3];
        var pivotOf = new int[3] { -1, -1, -1 };
        for (int col = 0, row = 0; col < 3 && row < 3; col++)
        {
            int best = Enumerable.Range(row, 3 - row).MaxBy(r => Math.Abs(m[r, col]));
            if (Math.Abs(m[best, col]) < 1e-9) continue;
            for (int k = 0; k < 3; k++) (m[row, k], m[best, k]) = (m[best, k], m[row, k]);
            (v[row], v[best]) = (v[best], v[row]);
            for (int r = 0; r < 3; r++)
            {
                if (r == row) continue;
                double f = m[r, col] / m[row, col];
                for (int k = 0; k < 3; k++) m[r, k] -= f * m[row, k];
                v[r] -= f * v[row];
            }
            pivotOf[col] = row++;
        }
        for (int col = 0; col < 3; col++)
            if (pivotOf[col] >= 0) x[col] = v[pivotOf[col]] / m[pivotOf[col], col];
        return x;
    }

    private static double[] Sub(double[] p, double[] q) => new[] { p[0] - q[0], p[1] - q[1], p[2] - q[2] };

    private static double[] Cross(double[] p, double[] q) => new[] { p[1] * q[2] - p[2] * q[1], p[2] * q[0] - p[0] * q[2], p[0] * q[1] - p[1] * q[0] };

    private static double[] Normalize(double[] p)
    {
        double length = Math.Sqrt(p.Sum(c => c * c));
        return length < 1e-9 ? null : p.Select(c => c / length).ToArray();
    }
}
