/*
 * Mirrors Coordinate in the nested data, data, data layout that the JSON carries. Both conversions
 * are delegated to Coordinate, so the axis order is defined in one place only.
 */
using System.Collections.Generic;

namespace Lanvilia.IR.CoordinateSystem
{
    public class CoordinateJson
    {
        public Data data { get; set; }
        public class Data
        {
            public int id { get; set; }
            public string name { get; set; }
            public string comment { get; set; }
            public int group_id { get; set; }
            public Pos data { get; set; }
        }
        public class Pos
        {
            public List<double> data { get; set; } = new List<double>();
        }

        public CoordinateJson()
        {
            data = new Data();
            data.id = 0;
            data.group_id = 1;
            data.name = "SDK";
            data.comment = "SDK";
            // The pose list starts empty, so calling ToCoordinate on a default-constructed object
            // throws until at least six values are added.
            data.data = new Pos();
        }

        /// <summary>
        /// convert json to coordinate
        /// </summary>
        /// <returns></returns>
        public Coordinate ToCoordinate()
        {
            return Coordinate.FromJson(this);
        }

        /// <summary>
        /// convert coordinate to json
        /// </summary>
        /// <param name="coordinate"></param>
        /// <returns></returns>
        public static CoordinateJson FromCoordinate(Coordinate coordinate)
        {
            return coordinate.ToJson();
        }
    }
}
