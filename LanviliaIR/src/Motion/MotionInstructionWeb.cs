/*
 * Builds a JSON-ready motion request from one or two MotionPose targets. Each
 * generateMotionInstruction call throws away the previous `data` tree and fills a new one with
 * fixed settings plus each pose's coordinate type, joint values, Cartesian position and, when
 * given, posture. The nested classes match the JSON layout. Their members are internal but carry
 * JsonProperty, so Newtonsoft still writes them. Exceptions while building are caught and returned
 * as a StatusCode rather than thrown.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Lanvilia.IR.Motion
{
    /// <summary>
    /// Holds a single mutable `data` tree that each generate call overwrites, so callers should
    /// read or serialize it right after a successful call and before the next one.
    /// </summary>
    public class MotionInstructionWeb
    {

        /// <summary>
        /// Starts as an empty Data with all references null, and only becomes a full request after
        /// a generate call returns OK.
        /// </summary>
        public Data data { get; set; }

        /// <summary>
        /// Gives `data` a non-null starting value so callers reading it before any generate call
        /// get an empty object instead of null.
        /// </summary>
        public MotionInstructionWeb()
        {
            data = new Data();
        }

        /// <summary>
        /// Builds a one-target request in two steps: a full default tree, then an optional posture
        /// override. Because `data` is assigned before the override, a failure in the override
        /// returns an error while `data` still holds the default-posture tree.
        /// </summary>
        internal StatusCode generateMotionInstruction(MotionPose pose)
        {
            try
            {
                // Tool and frame offsets here use frame_id and coord_type -1 with six zero offset
                // values. The two-pose overload uses different values (0/0 and 0/2), so changing
                // one method does not change the other.
                data = new Data()
                {
                    motion_type = 1,
                    is_swift = false,
                    is_rtcp = false,
                    vel = 1,
                    acc = 1,
                    tool_id = -1,
                    frame_id = -1,
                    tool_offset = new ToolOffset()
                    {
                        valid = false,
                        frame_id = -1,
                        coord_type = -1,
                        offset = new Offset()
                        {
                            data = new List<double>() { 0, 0, 0, 0, 0, 0 },
                        },
                    },
                    frame_offset = new FrameOffset()
                    {
                        valid = false,
                        frame_id = -1,
                        coord_type = -1,
                        offset = new Offset()
                        {
                            data = new List<double>() { 0, 0, 0, 0, 0, 0 },
                        },
                    },
                    targets = new List<Targets>()
                    {
                        new Targets()
                        {
                            // Joint data is padded with three trailing zeros to nine entries. The
                            // Cartesian list is ordered X, Y, Z, C, B, A. For example, Position
                            // (100, 0, 50, C=10, B=20, A=30) becomes [100, 0, 50, 10, 20, 30].
                            coord_type = (int)pose.Pt,
                            joint = new Joint()
                            {
                                data = new List<double>() { pose.Joint.J1, pose.Joint.J2, pose.Joint.J3, pose.Joint.J4, pose.Joint.J5, pose.Joint.J6, 0, 0, 0 }
                            },
                            pose = new Pose()
                            {
                                pose = new DataPose()
                                {
                                    data = new List<double>() { pose.CartData.Position.X, pose.CartData.Position.Y, pose.CartData.Position.Z, pose.CartData.Position.C, pose.CartData.Position.B, pose.CartData.Position.A }
                                },
                                posture = new Posture()
                                {
                                    arm_left_right = 1,
                                    arm_back_front = 1,
                                    arm_up_down = 1,
                                    wrist_flip = 1,
                                    turn_cycle = new TurnCycle()
                                    {
                                        data = new List<int>() { 0, 0, 0, 0, 0, 0 }
                                    }
                                }
                            }
                        }
                    },
                    signal_output = new SignalOutput()
                    {
                        trigger_type = 0,
                        signal_type = 0,
                        trigger_param = 0,
                        port = 0,
                        value = 0
                    },
                };

                // With no posture on the pose, the defaults of 1 for each arm and wrist flag and
                // six zero turn values stay in place.
                if (pose.CartData.Posture != null)
                {
                    // Reads TurnCircle indices 0 to 5, so it needs at least six entries. A shorter
                    // collection throws, and the catch below turns that into a -255 status.
                    Posture posture = new Posture()
                    {
                        arm_left_right = pose.CartData.Posture.ArmLeftRight,
                        arm_back_front = pose.CartData.Posture.ArmBackFront,
                        arm_up_down = pose.CartData.Posture.ArmUpDown,
                        wrist_flip = pose.CartData.Posture.WristFlip,
                        turn_cycle = new TurnCycle()
                        {
                            data = new List<int>() { pose.CartData.Posture.TurnCircle[0], pose.CartData.Posture.TurnCircle[1], pose.CartData.Posture.TurnCircle[2], pose.CartData.Posture.TurnCircle[3], pose.CartData.Posture.TurnCircle[4], pose.CartData.Posture.TurnCircle[5] }
                        }
                    };
                    // Replaces the whole default Posture object for the only target rather than
                    // editing its fields.
                    data.targets[0].pose.posture = posture;
                }

                return StatusCode.OK;
            }
            catch (Exception e)
            {
                // Any exception, including a null pose, CartData or Position, ends here as code
                // -255 with the exception message, and the caller never sees the exception itself.
                return new StatusCode(-255, e.Message);
            }
        }

        /// <summary>
        /// Builds a two-target request, with pose1 at targets index 0 and pose2 at index 1. It
        /// follows the same default-then-override pattern as the single-pose overload. Its
        /// constants differ in offsets, default posture and signal output.
        /// </summary>
        internal StatusCode generateMotionInstruction(MotionPose pose1, MotionPose pose2)
        {
            try
            {
                // The signal_output here is set to trigger_type 0, signal_type 1, trigger_param 2,
                // port 1 and value 1. The single-pose overload sets all five to zero.
                data = new Data()
                {
                    motion_type = 1,
                    is_swift = false,
                    is_rtcp = false,
                    vel = 1,
                    acc = 1,
                    tool_id = -1,
                    frame_id = -1,
                    tool_offset = new ToolOffset()
                    {
                        valid = false,
                        frame_id = 0,
                        coord_type = 0,
                        offset = new Offset()
                        {
                            data = new List<double>() { 0, 0, 0, 0, 0, 0 }
                        }
                    },
                    frame_offset = new FrameOffset()
                    {
                        valid = false,
                        frame_id = 0,
                        coord_type = 2,
                        offset = new Offset()
                        {
                            data = new List<double>() { 0, 0, 0, 0, 0, 0 }
                        }
                    },
                    targets = new List<Targets>()
                    {
                        new Targets()
                        {
                            // Each default posture field is set to -255 here, where the
                            // single-pose overload uses 1. Turn values start as six zeros in both
                            // overloads.
                            coord_type = (int)pose1.Pt,
                            joint = new Joint()
                            {
                                data = new List<double>() { pose1.Joint.J1, pose1.Joint.J2, pose1.Joint.J3, pose1.Joint.J4, pose1.Joint.J5, pose1.Joint.J6, 0, 0, 0 }
                            },
                            pose = new Pose()
                            {
                                pose = new DataPose()
                                {
                                    data = new List<double>() { pose1.CartData.Position.X, pose1.CartData.Position.Y, pose1.CartData.Position.Z, pose1.CartData.Position.C, pose1.CartData.Position.B, pose1.CartData.Position.A }
                                },
                                posture = new Posture()
                                {
                                    arm_left_right = -255,
                                    arm_back_front = -255,
                                    arm_up_down = -255,
                                    wrist_flip = -255,
                                    turn_cycle = new TurnCycle()
                                    {
                                        data = new List<int>() { 0, 0, 0, 0, 0, 0 }
                                    }
                                }
                            }
                        },
                        new Targets()
                        {
                            coord_type = (int)pose2.Pt,
                            joint = new Joint()
                            {
                                data = new List<double>() { pose2.Joint.J1, pose2.Joint.J2, pose2.Joint.J3, pose2.Joint.J4, pose2.Joint.J5, pose2.Joint.J6, 0, 0, 0 }
                            },
                            pose = new Pose()
                            {
                                pose = new DataPose()
                                {
                                    data = new List<double>() { pose2.CartData.Position.X, pose2.CartData.Position.Y, pose2.CartData.Position.Z, pose2.CartData.Position.C, pose2.CartData.Position.B, pose2.CartData.Position.A }
                                },
                                posture = new Posture()
                                {
                                    arm_left_right = -255,
                                    arm_back_front = -255,
                                    arm_up_down = -255,
                                    wrist_flip = -255,
                                    turn_cycle = new TurnCycle()
                                    {
                                        data = new List<int>() { 0, 0, 0, 0, 0, 0 }
                                    }
                                }
                            }
                        }
                    },
                    signal_output = new SignalOutput()
                    {
                        trigger_type = 0,
                        signal_type = 1,
                        trigger_param = 2,
                        port = 1,
                        value = 1
                    },
                };

                // The two posture overrides run in order and each can fail alone. If pose2's
                // posture throws, pose1's override is already in `data` when the error status is
                // returned.
                if (pose1.CartData.Posture != null)
                {
                    Posture posture = new Posture()
                    {
                        arm_left_right = pose1.CartData.Posture.ArmLeftRight,
                        arm_back_front = pose1.CartData.Posture.ArmBackFront,
                        arm_up_down = pose1.CartData.Posture.ArmUpDown,
                        wrist_flip = pose1.CartData.Posture.WristFlip,
                        turn_cycle = new TurnCycle()
                        {
                            data = new List<int>() { pose1.CartData.Posture.TurnCircle[0], pose1.CartData.Posture.TurnCircle[1], pose1.CartData.Posture.TurnCircle[2], pose1.CartData.Posture.TurnCircle[3], pose1.CartData.Posture.TurnCircle[4], pose1.CartData.Posture.TurnCircle[5] }
                        }
                    };
                    data.targets[0].pose.posture = posture;
                }

                // Uses the same six-entry TurnCircle requirement as the pose1 block, checked on
                // pose2's own posture.
                if (pose2.CartData.Posture != null)
                {
                    Posture posture = new Posture()
                    {
                        arm_left_right = pose2.CartData.Posture.ArmLeftRight,
                        arm_back_front = pose2.CartData.Posture.ArmBackFront,
                        arm_up_down = pose2.CartData.Posture.ArmUpDown,
                        wrist_flip = pose2.CartData.Posture.WristFlip,
                        turn_cycle = new TurnCycle()
                        {
                            data = new List<int>() { pose2.CartData.Posture.TurnCircle[0], pose2.CartData.Posture.TurnCircle[1], pose2.CartData.Posture.TurnCircle[2], pose2.CartData.Posture.TurnCircle[3], pose2.CartData.Posture.TurnCircle[4], pose2.CartData.Posture.TurnCircle[5] }
                        }
                    };
                    // Index 1 is always present because the targets list above is built with
                    // exactly two entries.
                    data.targets[1].pose.posture = posture;
                }

                return StatusCode.OK;
            }
            catch (Exception e)
            {
                // Same error mapping as the single-pose overload: code -255 with the exception
                // message.
                return new StatusCode(-255, e.Message);
            }
        }

        #region class

        /// <summary>
        /// Root of the serialized request. It is the only public nested type, and all its members
        /// are internal and only reachable through JsonProperty serialization or from this
        /// assembly.
        /// </summary>
        public class Data
        {
            /// <summary>
            /// Set to 1 by both generate overloads, and no other value is assigned anywhere here.
            /// </summary>
            [JsonProperty]
            internal int motion_type { get; set; }//运动类型  1-MoveJ 2-MoveL 3-MoveAbsJ 4-MoveC

            [JsonProperty]
            internal bool is_swift { get; set; }//是否有平滑

            [JsonProperty]
            internal bool is_rtcp { get; set; }//是否是末端控制点

            [JsonProperty]
            internal double vel { get; set; } // 速度倍率

            [JsonProperty]
            internal double acc { get; set; } //加速度

            [JsonProperty]
            internal int tool_id { get; set; }//工具坐标系ID

            [JsonProperty]
            internal int frame_id { get; set; }//工件坐标系ID

            [JsonProperty]
            internal ToolOffset tool_offset { get; set; }

            [JsonProperty]
            internal FrameOffset frame_offset { get; set; }

            [JsonProperty]
            internal List<Targets> targets { get; set; }

            [JsonProperty]
            internal SignalOutput signal_output { get; set; }
        }
        /// <summary>
        /// Tool offset block. The single-pose overload sends it with valid false and -1 ids, and
        /// the two-pose overload with valid false and frame_id 0, coord_type 0.
        /// </summary>
        internal class ToolOffset
        {
            [JsonProperty]
            internal bool valid { get; set; }

            [JsonProperty]
            internal int frame_id { get; set; }//工具坐标系ID

            [JsonProperty]
            internal int coord_type { get; set; }//使用的规划目标点坐标类型。-1-point 0-joint 1-pose

            [JsonProperty]
            internal Offset offset { get; set; }//偏移值：X、Y、Z单位（mm）；Rx、Ry、Rz单位（°）
        }
        /// <summary>
        /// Frame offset block. Its members have the same layout as ToolOffset but it is a separate
        /// type, so each JSON key name can be changed independently.
        /// </summary>
        internal class FrameOffset
        {
            [JsonProperty]
            internal bool valid { get; set; }

            [JsonProperty]
            internal int frame_id { get; set; }

            [JsonProperty]
            internal int coord_type { get; set; }

            [JsonProperty]
            internal Offset offset { get; set; }//偏移值：X、Y、Z单位（mm）；Rx、Ry、Rz单位（°）
        }
        /// <summary>
        /// Wraps the offset list in a `data` field. Both overloads fill it with six zeros.
        /// </summary>
        internal class Offset
        {
            [JsonProperty]
            internal List<double> data { get; set; }
        }

        /// <summary>
        /// One planned target. Here coord_type is the integer value of the pose's Pt enum, so
        /// reordering that enum changes what is sent.
        /// </summary>
        internal class Targets
        {
            [JsonProperty]
            internal int coord_type { get; set; }//使用的规划目标点坐标类型。-1-point 0-joint 1-pose

            [JsonProperty]
            internal Joint joint { get; set; }//关节坐标

            [JsonProperty]
            internal Pose pose { get; set; }//笛卡尔坐标
        }
        /// <summary>
        /// Nine-element joint list: J1 to J6 from the pose, followed by three zeros added by the
        /// generate methods.
        /// </summary>
        internal class Joint
        {
            [JsonProperty]
            internal List<double> data { get; set; }
        }

        /// <summary>
        /// Pairs the six-value Cartesian position with the posture flags for the same target.
        /// </summary>
        internal class Pose
        {
            [JsonProperty]
            internal DataPose pose { get; set; }

            [JsonProperty]
            internal Posture posture { get; set; }
        }

        /// <summary>
        /// Six Cartesian values in X, Y, Z, C, B, A order, as filled by both generate methods.
        /// </summary>
        internal class DataPose
        {
            [JsonProperty]
            internal List<double> data { get; set; }
        }

        /// <summary>
        /// Arm and wrist configuration flags copied from the pose's posture when it has one,
        /// otherwise set to the overload's defaults (1 or -255).
        /// </summary>
        internal class Posture
        {
            [JsonProperty]
            internal int arm_left_right { get; set; }

            [JsonProperty]
            internal int arm_back_front { get; set; }

            [JsonProperty]
            internal int arm_up_down { get; set; }

            [JsonProperty]
            internal int wrist_flip { get; set; }

            [JsonProperty]
            internal TurnCycle turn_cycle { get; set; }
        }
        /// <summary>
        /// Six turn values taken from TurnCircle indices 0 to 5, or six zeros when the pose has no
        /// posture.
        /// </summary>
        internal class TurnCycle
        {
            [JsonProperty]
            internal List<int> data { get; set; }
        }

        /// <summary>
        /// Output signal settings attached to the motion. Each overload writes fixed values and
        /// never reads them from the pose.
        /// </summary>
        internal class SignalOutput
        {
            [JsonProperty]
            internal int trigger_type { get; set; } //0-position 1-time

            [JsonProperty]
            internal int signal_type { get; set; } //0-urcap dynamic 1-static 2-pulse

            /// <summary>
            /// Declared as double even though both overloads assign whole numbers (0 or 2).
            /// </summary>
            [JsonProperty]
            internal double trigger_param { get; set; }

            /// <summary>
            /// Port and value are 0 in the single-pose request and 1 in the two-pose request.
            /// </summary>
            [JsonProperty]
            internal int port { get; set; }

            [JsonProperty]
            internal int value { get; set; }
        }

        #endregion
    }
}
