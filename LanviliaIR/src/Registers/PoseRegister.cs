/*
 * Converts a pose register between its in-memory form and the JSON shape used by the controller,
 * and turns it into a motion pose. FromJson and FromPoseRegister are the two directions of one
 * mapping, and ToJson and ToPoseRegister only forward to them. A Joint or Cart register keeps its
 * id, name, comment, type and pose values across a round trip. The JSON side stores the pose type
 * one lower than PoseType and packs joint or Cartesian values into one numeric list, in the order
 * shown in each switch. GenerateMotionPose builds new Joint, Position and Posture objects instead
 * of handing out the register's own.
 */
using Lanvilia.IR.Types;
using System.Collections.Generic;

namespace Lanvilia.IR.Registers
{
    public class PoseRegister
    {
        public int Id { get; set; }
        public PoseRegisterData PoseRegisterData { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }

        /// <summary>
        /// Starts empty: id 0, blank name and comment, and a fresh PoseRegisterData, so
        /// PoseRegisterData is non-null until a caller replaces it.
        /// </summary>
        public PoseRegister()
        {
            Id = 0;
            PoseRegisterData = new PoseRegisterData();
            Name = "";
            Comment = "";
        }

        /// <summary>
        /// Copies the register's pose into a new MotionPose of the same type. Joint copies all six
        /// axes. Cart copies position and posture field by field into motionPose.CartData, so the
        /// register's Position and Posture must be non-null. Any other type leaves only Pt set.
        /// </summary>
        public Motion.MotionPose GenerateMotionPose()
        {
            var motionPose = new Motion.MotionPose();
            motionPose.Pt = PoseRegisterData.Pt;
            switch (motionPose.Pt)
            {
                case PoseType.Joint:
                    motionPose.Joint = new Joint()
                    {
                        J1 = PoseRegisterData.Joint.J1,
                        J2 = PoseRegisterData.Joint.J2,
                        J3 = PoseRegisterData.Joint.J3,
                        J4 = PoseRegisterData.Joint.J4,
                        J5 = PoseRegisterData.Joint.J5,
                        J6 = PoseRegisterData.Joint.J6
                    };
                    break;
                case PoseType.Cart:
                    motionPose.CartData.Position = new Position()
                    {
                        X = PoseRegisterData.CartData.Position.X,
                        Y = PoseRegisterData.CartData.Position.Y,
                        Z = PoseRegisterData.CartData.Position.Z,
                        A = PoseRegisterData.CartData.Position.A,
                        B = PoseRegisterData.CartData.Position.B,
                        C = PoseRegisterData.CartData.Position.C
                    };
                    motionPose.CartData.Posture = new Posture()
                    {
                        WristFlip = PoseRegisterData.CartData.Posture.WristFlip,
                        ArmUpDown = PoseRegisterData.CartData.Posture.ArmUpDown,
                        ArmBackFront = PoseRegisterData.CartData.Posture.ArmBackFront,
                        ArmLeftRight = PoseRegisterData.CartData.Posture.ArmLeftRight,
                        TurnCircle = PoseRegisterData.CartData.Posture.TurnCircle
                    };
                    break;
            }

            return motionPose;
        }

        /// <summary>
        /// Builds a register from controller JSON. The PoseType is pos_type plus one, so pos_type 0
        /// becomes (PoseType)1. group_id is not read.
        /// </summary>
        public static PoseRegister FromJson(PoseRegisterJson json)
        {
            var poseRegister = new PoseRegister()
            {
                Id = json.data.id,
                Name = json.data.name,
                Comment = json.data.comment,
                PoseRegisterData = new PoseRegisterData()
                {
                    Pt = (PoseType)(json.data.pos_type + 1)
                }
            };
            switch (poseRegister.PoseRegisterData.Pt)
            {
                case PoseType.Joint:
                    // Only the first six entries of pos.data are read. A shorter list throws
                    // ArgumentOutOfRangeException, and extra entries are ignored, such as the
                    // three trailing zeros that FromPoseRegister writes.
                    poseRegister.PoseRegisterData.Joint = new Joint()
                    {
                        J1 = json.data.pos.data[0],
                        J2 = json.data.pos.data[1],
                        J3 = json.data.pos.data[2],
                        J4 = json.data.pos.data[3],
                        J5 = json.data.pos.data[4],
                        J6 = json.data.pos.data[5],
                        
                    };
                    break;
                case PoseType.Cart:
                    // The wire order for Cartesian values is X, Y, Z, C, B, A: index 3 goes to C
                    // and index 5 to A, matching the order FromPoseRegister writes. Posture is
                    // read only for Cart, so json.data.posture and its turn_cycle must be non-null
                    // here.
                    poseRegister.PoseRegisterData.CartData = new BaseCartData()
                    {
                        Position = new Position()
                        {
                            X = json.data.pos.data[0],
                            Y = json.data.pos.data[1],
                            Z = json.data.pos.data[2],
                            C = json.data.pos.data[3],
                            B = json.data.pos.data[4],
                            A = json.data.pos.data[5]
                        },
                        Posture = new Posture()
                        {
                            WristFlip = json.data.posture.wrist_flip,
                            ArmUpDown = json.data.posture.arm_up_down,
                            ArmBackFront = json.data.posture.arm_back_front,
                            ArmLeftRight = json.data.posture.arm_left_right,
                            TurnCircle = json.data.posture.turn_cycle.data
                        }
                    };
                    break;
            }

            return poseRegister;
        }

        /// <summary>
        /// Same conversion as PoseRegisterJson.FromPoseRegister, offered as an instance method.
        /// </summary>
        public PoseRegisterJson ToJson()
        {
            return PoseRegisterJson.FromPoseRegister(this);
        }
    }

    /// <summary>
    /// Mirrors the controller's JSON for a pose register; the lowercase, underscored property names
    /// are the JSON keys as they stand.
    /// </summary>
    public class PoseRegisterJson
    {
        public Data data { get; set; }
        /// <summary>
        /// Defaults are pos_type 0, group_id 1, an empty pos list, every posture flag 1 and an
        /// empty turn_cycle list.
        /// </summary>
        public PoseRegisterJson()
        {
            data = new Data()
            {
                id = 0,
                name = string.Empty,
                comment = string.Empty,
                group_id = 1,
                pos_type = 0,
                pos = new Pos(),
                posture = new Posture()
                {
                    wrist_flip = 1,
                    arm_up_down = 1,
                    arm_back_front = 1,
                    arm_left_right = 1,
                    turn_cycle = new Posture.TurnCycle()
                }
            };
        }

        public class Data
        {
            public int id { get; set; }
            public string name { get; set; }
            public string comment { get; set; }
            public int group_id { get; set; }
            public int pos_type { get; set; }
            public Pos pos { get; set; }
            public Posture posture { get; set; }
        }

        public class Pos
        {
            /// <summary>
            /// Starts empty, so a default-built Pos has no values, and FromJson would throw on it
            /// for Joint or Cart.
            /// </summary>
            public List<double> data { get; set; } = new List<double>();
        }

        public class Posture
        {
            public int wrist_flip { get; set; }
            public int arm_up_down { get; set; }
            public int arm_back_front { get; set; }
            public int arm_left_right { get; set; }
            public TurnCycle turn_cycle { get; set; }


            public class TurnCycle
            {
                /// <summary>
                /// Empty by default; FromPoseRegister replaces it with nine zeros unless a Cart
                /// posture supplies its own list.
                /// </summary>
                public List<int> data { get; set; } = new List<int>();
            }
        }


        /// <summary>
        /// Builds the JSON from a register. The initializer replaces the data built by the
        /// constructor. pos_type is Pt minus one, the inverse of FromJson, and group_id is always
        /// 1. Posture starts with every flag 1 and a turn_cycle of nine zeros. For a type other
        /// than Joint or Cart, pos.data stays an empty list.
        /// </summary>
        public static PoseRegisterJson FromPoseRegister(PoseRegister pr)
        {
            var poseRegisterJson = new PoseRegisterJson()
            {
                data = new Data()
                {
                    id = pr.Id,
                    name = pr.Name,
                    comment = pr.Comment,
                    group_id = 1,
                    pos_type = (int)pr.PoseRegisterData.Pt - 1,
                    pos = new Pos()
                    {
                        data = new List<double>()
                    },
                    posture = new Posture()
                    {
                        wrist_flip = 1,
                        arm_up_down = 1,
                        arm_back_front = 1,
                        arm_left_right = 1,
                        turn_cycle = new Posture.TurnCycle()
                        {
                            data = new List<int>()
                            {
                                0,
                                0,
                                0,
                                0,
                                0,
                                0,
                                0,
                                0,
                                0
                            }
                        }
                    }
                }
            };
            switch (pr.PoseRegisterData.Pt)
            {
                case PoseType.Joint:
                    // Six joint values followed by three zeros, giving nine entries.
                    poseRegisterJson.data.pos.data = new List<double>()
                    {
                        pr.PoseRegisterData.Joint.J1,
                        pr.PoseRegisterData.Joint.J2,
                        pr.PoseRegisterData.Joint.J3,
                        pr.PoseRegisterData.Joint.J4,
                        pr.PoseRegisterData.Joint.J5,
                        pr.PoseRegisterData.Joint.J6,
                        0,
                        0,
                        0
                    };
                    break;
                case PoseType.Cart:
                    // Written as X, Y, Z, C, B, A plus three zeros, the same order that FromJson
                    // reads back. CartData and its Position must be non-null here.
                    poseRegisterJson.data.pos.data = new List<double>()
                    {
                        pr.PoseRegisterData.CartData.Position.X,
                        pr.PoseRegisterData.CartData.Position.Y,
                        pr.PoseRegisterData.CartData.Position.Z,
                        pr.PoseRegisterData.CartData.Position.C,
                        pr.PoseRegisterData.CartData.Position.B,
                        pr.PoseRegisterData.CartData.Position.A,
                        0,
                        0,
                        0
                    };
                    // Without a Posture, the default flags of 1 and the nine-zero turn_cycle stay
                    // in place. With one, all four flags and the turn_cycle list come from the
                    // register.
                    if (pr.PoseRegisterData.CartData.Posture != null)
                    {
                        poseRegisterJson.data.posture.wrist_flip = pr.PoseRegisterData.CartData.Posture.WristFlip;
                        poseRegisterJson.data.posture.arm_up_down = pr.PoseRegisterData.CartData.Posture.ArmUpDown;
                        poseRegisterJson.data.posture.arm_back_front = pr.PoseRegisterData.CartData.Posture.ArmBackFront;
                        poseRegisterJson.data.posture.arm_left_right = pr.PoseRegisterData.CartData.Posture.ArmLeftRight;
                        poseRegisterJson.data.posture.turn_cycle.data = pr.PoseRegisterData.CartData.Posture.TurnCircle;
                    }
                    break;
            }

            return poseRegisterJson;
        }

        /// <summary>
        /// Same conversion as PoseRegister.FromJson, offered from the JSON side.
        /// </summary>
        public static PoseRegister ToPoseRegister(PoseRegisterJson json)
        {
            return PoseRegister.FromJson(json);
        }
    }
}
