/*
 * Handles user and tool coordinate systems selected by CoordinateType: get, update, add, delete,
 * list summaries, and compute a Position from a list of poses.
 */
using Lanvilia.IR.Types;
namespace Lanvilia.IR.CoordinateSystem
{
    public interface ICoordinateSystem
    {
        (Coordinate, StatusCode) Get(CoordinateType type, int index);//获取坐标系
        StatusCode Update(CoordinateType type, Coordinate coordinate);//更新坐标系
        StatusCode Add(CoordinateType type, Coordinate coordinate);//添加坐标系
        StatusCode Delete(CoordinateType type, int index);
        (System.Collections.Generic.List<CoordSummary>, StatusCode) GetCoordinateList(CoordinateType type);
        (Position, StatusCode) Calculate(CoordinateType type, System.Collections.Generic.List<Position> pose);
    }
}
