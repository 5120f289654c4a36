/*
 * Builds a request for converting a Cartesian program pose into joint values by copying fields out
 * of a ProgramPose into nested classes that each wrap one value or list. GenerateReqFromCart fills
 * data1 and data2, which stay null until it is called. A failure while reading the pose comes back
 * as a StatusCode instead of being thrown.
 */
using System;
using System.Collections.Generic;

namespace Lanvilia.IR.ProgramPoses
{
    public class ConvertCartToJointReq
    {
        public Data1 data1 { get; set; }
        public Data2 data2 { get; set; }
        public class Data1
        {
            public int data { get; set; }

        }
        public class Data2
        {
            public UfId uf_id { get; set; }
            public TfId tf_id { get; set; }
            public PoseAndPosture pose_and_posture { get; set; }
        }
        public class UfId
        {
            public int data { get; set; }
        }
        public class TfId
        {
            public int data { get; set; }
        }
        public class PoseAndPosture
        {
            public Pose pose { get; set; }
            public Posture posture { get; set; }
        }
        public class Pose
        {
            /// <summary>
            /// GenerateReqFromCart fills this with six values in the order X, Y, Z, C, B, A.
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
        }
        public class TurnCycle
        {
            /// <summary>
            /// Holds nine TurnCircle entries, indices 0 to 8, in the same order.
            /// </summary>
            public List<int> data { get; set; } = new List<int>();
        }

        /// <summary>
        /// Copies the pose's Uf, Tf, position and posture into new data1 and data2 objects,
        /// replacing any earlier ones. An exception is caught and returned as StatusCode -255 with
        /// its message. Examples are a null link anywhere in the pose.PoseData.CartData.BaseCart
        /// chain, or a TurnCircle with fewer than nine entries. In that case data1 has already been
        /// replaced, while data2 keeps its previous value.
        /// </summary>
        internal StatusCode GenerateReqFromCart(ProgramPose pose)
        {
            try
            {
                // Every request built here sets data1 to 1.
                this.data1 = new Data1() { data = 1 };
                // The rotation values are read as C, B, A after X, Y, Z. The nine indexed
                // TurnCircle reads throw if the list is shorter: a list of six fails at index 6.
                this.data2 = new Data2()
                {
                    uf_id = new UfId { data = pose.PoseData.CartData.Uf },
                    tf_id = new TfId { data = pose.PoseData.CartData.Tf },
                    pose_and_posture = new PoseAndPosture
                    {
                        pose=new Pose
                        {
                            data=new List<double>() { pose.PoseData.CartData.BaseCart.Position.X , pose.PoseData.CartData.BaseCart.Position.Y,
                                                    pose.PoseData.CartData.BaseCart.Position.Z, pose.PoseData.CartData.BaseCart.Position.C,
                                                    pose.PoseData.CartData.BaseCart.Position.B, pose.PoseData.CartData.BaseCart.Position.A}
                        },
                        posture= new Posture

                        {
                            wrist_flip= pose.PoseData.CartData.BaseCart.Posture.WristFlip,
                            arm_up_down= pose.PoseData.CartData.BaseCart.Posture.ArmUpDown,
                            arm_back_front= pose.PoseData.CartData.BaseCart.Posture.ArmBackFront,
                            arm_left_right= pose.PoseData.CartData.BaseCart.Posture.ArmLeftRight,
                            turn_cycle= new TurnCycle
                                    {
                                        data= new List<int>() { pose.PoseData.CartData.BaseCart.Posture.TurnCircle[0],   pose.PoseData.CartData.BaseCart.Posture.TurnCircle[1],
                                                                pose.PoseData.CartData.BaseCart.Posture.TurnCircle[2],   pose.PoseData.CartData.BaseCart.Posture.TurnCircle[3],
                                                                pose.PoseData.CartData.BaseCart.Posture.TurnCircle[4],   pose.PoseData.CartData.BaseCart.Posture.TurnCircle[5],
                                                                pose.PoseData.CartData.BaseCart.Posture.TurnCircle[6],   pose.PoseData.CartData.BaseCart.Posture.TurnCircle[7],
                                                                pose.PoseData.CartData.BaseCart.Posture.TurnCircle[8]}
                                    },
                        }
                    },
                };
                return StatusCode.OK;
            }
            catch (Exception ex)
            {

                return new StatusCode(-255, ex.Message);
            }
        }

    }

    
}
