/*
 * Records which Cartesian axes and which joints may be dragged, plus a continuous-drag flag, and
 * converts this to and from a JSON-shaped object graph whose properties carry Newtonsoft.Json
 * attributes. DragStatus holds six Cartesian flags and nine joint flags. ToJson flattens them into
 * ordered bool lists under data, and FromJson reads them back by position, so the order X, Y, Z,
 * C, B, A and J1 to J9 is what both sides rely on. The DragStatusJson helpers only delegate to
 * those two methods.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Lanvilia.IR.Motion
{
    /// <summary>
    /// 笛卡尔是否开启拖动
    /// </summary>
    public class CartStatus
    {
        /// <summary>
        /// X
        /// </summary>
        public bool X { set; get; } = true;
        /// <summary>
        /// Y
        /// </summary>
        public bool Y { set; get; } = true;
        /// <summary>
        /// Z
        /// </summary>
        public bool Z { set; get; } = true;
        /// <summary>
        /// C
        /// </summary>
        public bool C { set; get; } = true;
        /// <summary>
        /// B
        /// </summary>
        public bool B { set; get; } = true;
        /// <summary>
        /// A
        /// </summary>
        public bool A { set; get; } = true;
        /// <summary>
        /// 构造函数
        /// </summary>
        public CartStatus()
        {
            // 默认全轴支持拖动
            X = true;
            Y = true;
            Z = true;
            C = true;
            B = true;
            A = true;
        }
    }

    /// <summary>
    /// Nine per-joint drag flags, all enabled by default; ToJson sends them in the order J1 to J9.
    /// </summary>
    public class JointStatus
    {
        /// <summary>
        /// J1
        /// </summary>
        public bool J1 { get; set; } = true;
        /// <summary>
        /// J2
        /// </summary>
        public bool J2 { get; set; } = true;
        /// <summary>
        /// J3
        /// </summary>
        public bool J3 { get; set; } = true;
        /// <summary>
        /// J4
        /// </summary>
        public bool J4 { get; set; } = true;
        /// <summary>
        /// J5
        /// </summary>
        public bool J5 { get; set; } = true;
        /// <summary>
        /// J6
        /// </summary>
        public bool J6 { get; set; } = true;
        /// <summary>
        /// J7
        /// </summary>
        public bool J7 { get; set; } = true;
        /// <summary>
        /// J8
        /// </summary>
        public bool J8 { get; set; } = true;
        /// <summary>
        /// J9
        /// </summary>
        public bool J9 { get; set; } = true;
        /// <summary>
        /// 构造函数
        /// </summary>
        public JointStatus
            ()
        {
            // 全部开启
            J1 = true;
            J2 = true;
            J3 = true;
            J4 = true;
            J5 = true;
            J6 = true;
            J7 = true;
            J8 = true;
            J9 = true;
        }
    }

    /// <summary>
    /// Plain model of the drag settings; a new instance enables every axis and joint and turns
    /// continuous drag off.
    /// </summary>
    public class DragStatus
    {
        public CartStatus CartStatus { get; set; }
        public JointStatus JointStatus { get; set; }
        public bool IsContinuousDrag { get; set; } = false;

        public DragStatus()
        {
            CartStatus = new CartStatus();
            JointStatus = new JointStatus();
            IsContinuousDrag = false; // 默认非连续拖动
        }

        /// <summary>
        /// The constructor call first fills data with its own default lists, but the initializer
        /// then replaces data with a new Data, so only the current flags are sent. For example, a
        /// default DragStatus yields six true euler entries and nine true joint entries.
        /// drag_damping is the Data default of 50, since DragStatus has no damping value.
        /// </summary>
        public DragStatusJson ToJson()
        {
            return new DragStatusJson(IsContinuousDrag)
            {
                data = new DragStatusJson.Data()
                {
                    drag_restriction_euler = new DragStatusJson.BoolList
                    {
                        data = new List<bool>
                        {
                            CartStatus.X,
                            CartStatus.Y,
                            CartStatus.Z,
                            CartStatus.C,
                            CartStatus.B,
                            CartStatus.A
                        }
                    },
                    drag_restriction_joint = new DragStatusJson.BoolList
                    {
                        data = new List<bool>
                        {
                            JointStatus.J1,
                            JointStatus.J2,
                            JointStatus.J3,
                            JointStatus.J4,
                            JointStatus.J5,
                            JointStatus.J6,
                            JointStatus.J7,
                            JointStatus.J8,
                            JointStatus.J9
                        }
                    },
                    is_continuous_drag = IsContinuousDrag
                }
            };
        }

        /// <summary>
        /// Only the list inside each BoolList is null-checked: json.data and both BoolList objects
        /// must be non-null or this throws NullReferenceException. drag_damping is not read, so it
        /// does not survive a round trip.
        /// </summary>
        public static DragStatus FromJson(DragStatusJson json)
        {
            var cartStatus = new CartStatus();
            // Missing lists and lists shorter than six entries are ignored as a whole and every
            // Cartesian axis stays enabled; entries past the sixth are ignored.
            if (json.data.drag_restriction_euler.data?.Count >= 6)
            {
                cartStatus.X = json.data.drag_restriction_euler.data[0];
                cartStatus.Y = json.data.drag_restriction_euler.data[1];
                cartStatus.Z = json.data.drag_restriction_euler.data[2];
                cartStatus.C = json.data.drag_restriction_euler.data[3];
                cartStatus.B = json.data.drag_restriction_euler.data[4];
                cartStatus.A = json.data.drag_restriction_euler.data[5];
            }

            var jointStatus = new JointStatus();
            // A missing list or fewer than nine joint flags leaves all joints at their default of
            // enabled, so a six-entry list from a six-axis controller is dropped rather than
            // partly applied.
            if (json.data.drag_restriction_joint.data?.Count >= 9)
            {
                jointStatus.J1 = json.data.drag_restriction_joint.data[0];
                jointStatus.J2 = json.data.drag_restriction_joint.data[1];
                jointStatus.J3 = json.data.drag_restriction_joint.data[2];
                jointStatus.J4 = json.data.drag_restriction_joint.data[3];
                jointStatus.J5 = json.data.drag_restriction_joint.data[4];
                jointStatus.J6 = json.data.drag_restriction_joint.data[5];
                jointStatus.J7 = json.data.drag_restriction_joint.data[6];
                jointStatus.J8 = json.data.drag_restriction_joint.data[7]; 
                jointStatus.J9 = json.data.drag_restriction_joint.data[8];
            }

            // is_continuous_drag is copied as is, with no validation.
            return new DragStatus
            {
                CartStatus = cartStatus,
                JointStatus = jointStatus,
                IsContinuousDrag = json.data.is_continuous_drag
            };
        }
    }
    public class DragStatusJson
    {
        public Data data { get; set; }
        
        /// <summary>
        /// These lists are overwritten whenever this constructor is reached through ToJson. A
        /// DragStatusJson built directly keeps them. Because the joint list has nine entries,
        /// FromJson applies it: J1 to J6 stay true and J7 to J9 become false.
        /// </summary>
        public DragStatusJson(bool isContinuous)
        {
            data = new Data();
            data.drag_restriction_euler.data = new List<bool> { true, true, true, true, true, true };
            data.drag_restriction_joint.data = new List<bool> { true, true, true, true, true, true, false, false, false };
            data.is_continuous_drag = isContinuous;
        }

        /// <summary>
        /// Same result as DragStatus.FromJson(this), so the same null and length rules apply.
        /// </summary>
        public DragStatus ToDragStatus()
        {
            return DragStatus.FromJson(this);
        }

        /// <summary>
        /// Same as dragStatus.ToJson(); throws if dragStatus is null.
        /// </summary>
        public static DragStatusJson FromDragStatus(DragStatus dragStatus)
        {
            return dragStatus.ToJson();
        }
        
        /// <summary>
        /// The property names are used as the JSON keys as written, for example
        /// drag_restriction_euler.
        /// </summary>
        public class Data
        {
            [JsonProperty]
            public double drag_damping { get; set; }
            [JsonProperty]
            public bool is_continuous_drag { get; set; }
            [JsonProperty]
            public BoolList drag_restriction_euler { get; set; }
            [JsonProperty]
            public BoolList drag_restriction_joint { get; set; }
            public Data()
            {
                // The default damping is 50. It is also what ToJson sends, because DragStatus has
                // nowhere to store damping.
                drag_damping = 50;
                is_continuous_drag = false;
                // These BoolList objects start with a null list, so FromJson on a fresh Data keeps
                // every axis and joint enabled.
                drag_restriction_euler = new BoolList();
                drag_restriction_joint = new BoolList();
            }
        }
        /// <summary>
        /// Wraps the flag list under a key named data, giving JSON such as {"data":[true,false]}.
        /// The list stays null until it is assigned.
        /// </summary>
        public class BoolList
        {
            [JsonProperty]
            public List<bool> data { get; set; }
            public BoolList()
            {
            }
        }
        /// <summary>
        /// Same data-key wrapper shape as BoolList, holding a single double.
        /// </summary>
        public class Double
        {
            [JsonProperty]
            public double data { get; set; }
        }
    }
}
