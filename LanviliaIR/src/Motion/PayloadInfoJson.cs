/*
 * Holds payload data in its nested JSON form: an outer data object with id, comment and weight,
 * plus mass_center and inertia_moment, each wrapping a three-value list under its own data key.
 * ToPayloadInfo and FromPayloadInfo only forward to PayloadInfo's converters, which map X, Y, Z or
 * LX, LY, LZ in order to and from list indexes 0 to 2.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Lanvilia.IR.Motion
{
    public class PayloadInfoJson
    {
        public PayloadInfoJson(int id)
        {
            data = new Data();
            data.id = id;
            // Seeds both lists with three zeros, since Data's constructor leaves the DoubleList
            // lists null and PayloadInfo.FromJson reads indexes 0 to 2.
            data.mass_center.data = new List<double>() { 0, 0, 0 };
            data.inertia_moment.data = new List<double>() { 0, 0, 0 };
        }

        /// <summary>
        /// Deserialize Json object into Robot payloadInfo object
        /// </summary>
        /// <returns></returns>
        public PayloadInfo ToPayloadInfo()
        {
            return PayloadInfo.FromJson(this);
        }

        /// <summary>
        /// Serialize Robot payloadInfo into Json object
        /// </summary>
        /// <returns></returns>
        public static PayloadInfoJson FromPayloadInfo(PayloadInfo payloadInfo)
        {
            return payloadInfo.ToJson();
        }

        public Data data { get; set; }

        public class Data
        {
            [JsonProperty]
            public int id { get; set; }
            [JsonProperty]
            public string comment { get; set; }
            [JsonProperty]
            public double weight { get; set; }
            [JsonProperty]
            public DoubleList mass_center { get; set; }
            [JsonProperty]
            public DoubleList inertia_moment { get; set; }

            public Data()
            {
                id = 0;
                comment = string.Empty;
                weight = 0;
                mass_center = new DoubleList();
                inertia_moment = new DoubleList();
            }
        }

        /// <summary>
        /// Its list has no initializer, so it stays null until it is set here, by
        /// PayloadInfo.ToJson, or by deserialization.
        /// </summary>
        public class DoubleList
        {
            [JsonProperty]
            public List<double> data { get; set; }
        }
    }
}
