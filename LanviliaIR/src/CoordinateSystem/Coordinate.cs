/*
 * Holds a named coordinate frame (id, group id, name, comment and a six-value pose) and converts
 * it to and from CoordinateJson, the shape sent as JSON. ToJson flattens the pose into a list
 * ordered X, Y, Z, C, B, A. FromJson reads the same indexes back, so a round trip keeps every axis
 * in place.
 */
using Lanvilia.IR.Types;
using System.Collections.Generic;

namespace Lanvilia.IR.CoordinateSystem
{
    /// <summary>
    /// Define some property of coordinate
    /// </summary>
    public class Coordinate
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }
        public int GroupId { get; set; }
        public Position Data { get; set; }

        /// <summary>
        /// A new coordinate starts with id 0, group 1, name and comment "SDK" and an all-zero pose.
        /// These are the same defaults that CoordinateJson's constructor sets.
        /// </summary>
        public Coordinate()
        {
            Id = 0;
            GroupId = 1;
            Name = "SDK";
            Comment = "SDK";
            Data = new Position { X = 0, Y = 0, Z = 0, A = 0, B = 0, C = 0 };
        }

        /// <summary>
        /// convert coordinate to json
        /// </summary>
        /// <returns></returns>
        public CoordinateJson ToJson()
        {
            return new CoordinateJson
                   {
                       data = new CoordinateJson.Data
                              {
                                  id = Id, name = Name, comment = Comment, group_id = GroupId,
                                  data = new CoordinateJson.Pos
                                         {
                                             data = new List<double>
                                                    {
                                                        Data.X, Data.Y, Data.Z,
                                                        Data.C, Data.B, Data.A
                                                    }
                                         }
                              }
                   };
        }

        /// <summary>
        /// convert json to coordinate
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static Coordinate FromJson(CoordinateJson json)
        {
            Coordinate coordinate = new Coordinate();
            coordinate.Id = json.data.id;
            coordinate.Name = json.data.name;
            coordinate.Comment = json.data.comment;
            coordinate.GroupId = json.data.group_id;
            // Requires json.data.data.data to hold at least six values, since fewer makes the list
            // indexer throw. Index 3 is C and index 5 is A, matching ToJson's order, so a list of
            // 1 to 6 gives X=1, Y=2, Z=3, C=4, B=5, A=6.
            coordinate.Data = new Position
                              { X = json.data.data.data[0], Y = json.data.data.data[1], Z = json.data.data.data[2], C = json.data.data.data[3], B = json.data.data.data[4], A = json.data.data.data[5] };

            return coordinate;
        }
    }
}
