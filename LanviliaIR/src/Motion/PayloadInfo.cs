using System.Collections.Generic;
using Newtonsoft.Json;

namespace Lanvilia.IR.Motion
{
    /// <summary>
    /// This is payload information corresponding to the robot on the controller
    /// </summary>
    public class PayloadInfo
    {
        /// <summary>
        /// Payload info constructor
        /// </summary>
        public PayloadInfo()
        {
            // All parts start at zero and the mass centre and inertia objects are never null, so
            // ToJson can read them without checks on a fresh instance.
            Id = 0;
            Weight = 0;
            Comment = "";
            MassCenter = new MassCenter() { X = 0, Y = 0, Z = 0 };
            InertiaMoment = new InertiaMoment() { LX = 0, LY = 0, LZ = 0 };
        }

        /// <summary>
        /// payload Id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Comment
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// Weight (kg)
        /// </summary>
        public double Weight { get; set; }
        /// <summary>
        /// MassCenter(m)
        /// </summary>
        public MassCenter MassCenter { get; set; }
        /// <summary>
        /// Inertia Moment(kg.m2)
        /// </summary>
        public InertiaMoment InertiaMoment { get; set; }

        /// <summary>
        /// Serialize Robot payloadInfo into Json object
        /// </summary>
        /// <returns></returns>
        public PayloadInfoJson ToJson()
        {
            // The constructor already fills both lists with three zeros; they are replaced here
            // with the current values.
            PayloadInfoJson payloadInfoJson = new PayloadInfoJson(Id);
            payloadInfoJson.data.comment = Comment;
            payloadInfoJson.data.weight = Weight;
            // The controller form holds the mass centre as a plain list ordered X, Y, Z; FromJson
            // reads it back by the same indexes.
            payloadInfoJson.data.mass_center.data = new List<double>() { MassCenter.X, MassCenter.Y, MassCenter.Z };
            // Inertia goes out in the order LX, LY, LZ, matching the indexes FromJson reads.
            payloadInfoJson.data.inertia_moment.data = new List<double>() { InertiaMoment.LX, InertiaMoment.LY, InertiaMoment.LZ };
            return payloadInfoJson;
        }

        /// <summary>
        /// Deserialize Json object into Robot payloadInfo object
        /// </summary>
        /// <returns></returns>
        public static PayloadInfo FromJson(PayloadInfoJson json)
        {
            // Each list must hold at least three values or indexing throws; values past the third
            // are ignored. A null data, mass_center or inertia_moment part throws as well.
            return new PayloadInfo()
            {
                Id = json.data.id,
                Comment = json.data.comment,
                Weight = json.data.weight,
                MassCenter = new MassCenter()
                {
                    X = json.data.mass_center.data[0],
                    Y = json.data.mass_center.data[1],
                    Z = json.data.mass_center.data[2]
                },
                InertiaMoment = new InertiaMoment()
                {
                    LX = json.data.inertia_moment.data[0],
                    LY = json.data.inertia_moment.data[1],
                    LZ = json.data.inertia_moment.data[2]
                }
            };
        }
    }
}
