/*
 * Holds one robot pose, either joint angles or a Cartesian position with optional arm posture, and
 * Pt says which half is meaningful. Both halves always exist, so callers can fill either one
 * without allocating. Poses are filled from a dynamic web response, copied field by field,
 * generated at random for testing, or turned into a PoseRegister. ToString and
 * GeneratePoseRegister read only the half that matches Pt, so Pt must be set correctly before
 * either is called.
 */
using Lanvilia.IR.Registers;
using Lanvilia.IR.Types;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Lanvilia.IR.Motion
{
    public class MotionPose
    {
        #region Property

        /// <summary>
        /// Used by Cart poses, but its Posture is also printed for Joint poses and is copied or
        /// randomised whatever Pt is.
        /// </summary>
        public BaseCartData CartData { get; set; }
        public Joint Joint { get; set; }
        /// <summary>
        /// Selects which half is valid. Unknown makes ToString print only the header and makes
        /// GeneratePoseRegister return null.
        /// </summary>
        public PoseType Pt { get; set; }

        #endregion Property

        #region Constructor

        public MotionPose()
        {
            // Posture starts as null, which means no posture data. CopyOf, ToString and
            // GeneratePoseRegister each check for this.
            CartData = new BaseCartData { Posture = null };
            Joint = new Joint();
            Pt = PoseType.Unknown;
        }
        #endregion Constructor

        #region Public Method

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("PoseType: ");

            // The type name is lower-cased, so a Cart pose prints "PoseType: cart" followed by a
            // newline.
            sb.Append(Pt.ToString().ToLower()+"\n");

            if (Pt == PoseType.Cart)
            {
                sb.Append(CartData.ToString());
                sb.Append(CartData.Posture != null ? CartData.Posture.ToString() : "None Posture Data");
            }
            if (Pt == PoseType.Joint)
            {
                sb.Append(Joint.ToString());
                // A Joint pose also appends the Cartesian posture, or "None Posture Data" when
                // there is none.
                sb.Append(CartData.Posture != null ? CartData.Posture.ToString() : "None Posture Data");
            }

            return sb.ToString();
        }
        #endregion Public Method

        #region Internal Method

        /// <summary>
        /// 从Web获取的RESP中的data生成MotionPose数据
        /// </summary>
        /// <param name="resp"></param>
        /// <returns></returns>
        internal StatusCode GenerateMotionPoseByWeb(dynamic resp, PoseType posType)
        {
            try
            {
                // Pt is assigned before any parsing. If parsing throws, or the type is Unknown, Pt
                // still holds the requested type while the values may be only partly written.
                Pt = posType;

                //joint
                if (posType == PoseType.Joint)
                {
                    // Values are read by position from resp.param.result.data.data. Joint needs at
                    // least nine entries, mapped in order to J1..J9. A missing member, a short
                    // array or a value that cannot be cast throws and is caught below.
                    Joint.J1 = (double)resp.param.result.data.data[0];
                    Joint.J2 = (double)resp.param.result.data.data[1];
                    Joint.J3 = (double)resp.param.result.data.data[2];
                    Joint.J4 = (double)resp.param.result.data.data[3];
                    Joint.J5 = (double)resp.param.result.data.data[4];
                    Joint.J6 = (double)resp.param.result.data.data[5];
                    Joint.J7 = (double)resp.param.result.data.data[6];
                    Joint.J8 = (double)resp.param.result.data.data[7];
                    Joint.J9 = (double)resp.param.result.data.data[8];
                }
                else if (posType == PoseType.Cart)
                {
                    // Cart reads the first six entries in X, Y, Z, C, B, A order. Posture is left
                    // as it was.
                    CartData.Position.X = (double)resp.param.result.data.data[0];
                    CartData.Position.Y = (double)resp.param.result.data.data[1];
                    CartData.Position.Z = (double)resp.param.result.data.data[2];
                    CartData.Position.C = (double)resp.param.result.data.data[3];
                    CartData.Position.B = (double)resp.param.result.data.data[4];
                    CartData.Position.A = (double)resp.param.result.data.data[5];
                }
                else
                {
                    return StatusCode.InterfaceNotImplemented;
                }
                return StatusCode.OK;
            }
            catch (Exception e)
            {
                // Any failure is reported as code -255 with the exception message, not rethrown.
                return new StatusCode(-255, e.Message);
            }
        }

        /// <summary>
        /// 复制一个完全一样的点
        /// </summary>
        /// <param name="pose"></param>
        /// <returns></returns>
        internal static MotionPose CopyOf(MotionPose pose)
        {
            // A null source gives a null copy rather than throwing.
            if (pose == null)
                return null;

            var mp = new MotionPose();

            mp.Pt = pose.Pt;

            // Both halves are copied whatever Pt is, so the copy matches the source exactly,
            // including unused values.
            mp.Joint.J1 = pose.Joint.J1;
            mp.Joint.J2 = pose.Joint.J2;
            mp.Joint.J3 = pose.Joint.J3;
            mp.Joint.J4 = pose.Joint.J4;
            mp.Joint.J5 = pose.Joint.J5;
            mp.Joint.J6 = pose.Joint.J6;
            mp.Joint.J7 = pose.Joint.J7;
            mp.Joint.J8 = pose.Joint.J8;
            mp.Joint.J9 = pose.Joint.J9;

            mp.CartData.Position.X = pose.CartData.Position.X;
            mp.CartData.Position.Y = pose.CartData.Position.Y;
            mp.CartData.Position.Z = pose.CartData.Position.Z;
            mp.CartData.Position.C = pose.CartData.Position.C;
            mp.CartData.Position.B = pose.CartData.Position.B;
            mp.CartData.Position.A = pose.CartData.Position.A;

            if (pose.CartData.Posture == null)
                return mp;

            // The posture is rebuilt with a new list. Later changes to either pose's TurnCircle do
            // not affect the other. A null source list becomes an empty list.
            mp.CartData.Posture = new Posture { TurnCircle = new List<int>() };
            mp.CartData.Posture.ArmBackFront = pose.CartData.Posture.ArmBackFront;
            mp.CartData.Posture.ArmUpDown = pose.CartData.Posture.ArmUpDown;
            mp.CartData.Posture.ArmLeftRight = pose.CartData.Posture.ArmLeftRight;
            mp.CartData.Posture.WristFlip = pose.CartData.Posture.WristFlip;
            if (pose.CartData.Posture.TurnCircle != null)
            {
                foreach (var turn in pose.CartData.Posture.TurnCircle)
                {
                    mp.CartData.Posture.TurnCircle.Add(turn);
                }
            }

            return mp;
        }
        #endregion Internal Method
        #region Static Method

        /// <summary>
        /// 随机生成一个MotionPose
        /// </summary>
        /// <param name="poseType"></param>
        /// <returns></returns>
        public static MotionPose GenerateRandomPose(PoseType poseType)
        {
            Random random = new Random();

            MotionPose pose = new MotionPose();

            if (poseType == PoseType.Cart)
            {
                pose.Pt = PoseType.Cart;
                // NextDouble lies in [0,1), so X, Y and Z fall in [-100,100) and C, B and A fall
                // in [-180,180). For example, 0.25 gives 0.25*200-100 = -50.
                pose.CartData.Position.X = random.NextDouble() * 200 - 100;
                pose.CartData.Position.Y = random.NextDouble() * 200 - 100;
                pose.CartData.Position.Z = random.NextDouble() * 200 - 100;
                pose.CartData.Position.C = random.NextDouble() * 360 - 180;
                pose.CartData.Position.B = random.NextDouble() * 360 - 180;
                pose.CartData.Position.A = random.NextDouble() * 360 - 180;
            }
            else if (poseType == PoseType.Joint)
            {
                pose.Pt = PoseType.Joint;
                // The first six joints fall in [0,90). J7 to J9 are fixed at zero.
                pose.Joint.J1 = random.NextDouble() * 90;
                pose.Joint.J2 = random.NextDouble() * 90;
                pose.Joint.J3 = random.NextDouble() * 90;
                pose.Joint.J4 = random.NextDouble() * 90;
                pose.Joint.J5 = random.NextDouble() * 90;
                pose.Joint.J6 = random.NextDouble() * 90;
                pose.Joint.J7 = 0;
                pose.Joint.J8 = 0;
                pose.Joint.J9 = 0;
            }
            // A posture is filled in for every type, including Unknown. For Unknown, Pt stays
            // Unknown and the positions stay at their defaults.
            pose.CartData.Posture = new Posture();
            pose.CartData.Posture.TurnCircle = new List<int>();
            for (int i = 0; i < 9; i++)
            {
                // Next(-1, 2) has an exclusive upper bound, so each of the nine turn entries is
                // -1, 0 or 1.
                pose.CartData.Posture.TurnCircle.Add(random.Next(-1, 2));
            }
            pose.CartData.Posture.ArmUpDown = random.Next(-1, 2);
            pose.CartData.Posture.ArmBackFront = random.Next(-1, 2);
            // ArmLeftRight is always 0. The other posture flags take -1, 0 or 1.
            pose.CartData.Posture.ArmLeftRight = 0;
            pose.CartData.Posture.WristFlip = random.Next(-1, 2);

            // Writes the ToString text to debug listeners.
            Debug.WriteLine(pose);
            return pose;
        }



        /// <summary>
        /// Builds a register named from the id, so id 3 gives "pose3", with comment "SDK". It
        /// returns null for Unknown poses and for Cart poses without posture.
        /// </summary>
        public PoseRegister GeneratePoseRegister(int id)
        {
            PoseRegister _poseRegister = new PoseRegister();

            _poseRegister.Name = "pose" + id;
            _poseRegister.Comment = "SDK";
            _poseRegister.PoseRegisterData.Pt = Pt;

            switch (Pt)
            {
                case PoseType.Joint:
                    // Only J1 to J6 are carried over. J7 to J9 take the Joint defaults.
                    _poseRegister.PoseRegisterData.Joint = new Joint()
                    {
                        J1 = Joint.J1,
                        J2 = Joint.J2,
                        J3 = Joint.J3,
                        J4 = Joint.J4,
                        J5 = Joint.J5,
                        J6 = Joint.J6,
                    };
                    break;
                case PoseType.Cart:
                    _poseRegister.PoseRegisterData.CartData = new BaseCartData()
                    {
                        Position = new Position
                        {
                            X = CartData.Position.X,
                            Y = CartData.Position.Y,
                            Z = CartData.Position.Z,
                            C = CartData.Position.C,
                            B = CartData.Position.B,
                            A = CartData.Position.A,
                        }
                    };
                    // Posture is required for a Cart register. Without it, the register built so
                    // far is discarded and null is returned.
                    if (CartData.Posture == null)
                    {
                        return null;
                    }
                    // TurnCircle is assigned by reference, so the register and this pose share the
                    // same list object.
                    _poseRegister.PoseRegisterData.CartData.Posture = new Posture()
                    {
                        WristFlip = CartData.Posture.WristFlip,
                        ArmUpDown = CartData.Posture.ArmUpDown,
                        ArmBackFront = CartData.Posture.ArmBackFront,
                        ArmLeftRight = CartData.Posture.ArmLeftRight,
                        TurnCircle = CartData.Posture.TurnCircle
                    };
                    break;
                default:
                    return null;
            }

            return _poseRegister;
        }

        #endregion Static Method
    }
}
