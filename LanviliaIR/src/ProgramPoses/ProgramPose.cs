/*
 * Holds one taught robot pose: an id, a name, a comment and a PoseData that carries either nine
 * joint angles or a Cartesian position with user and tool frame indexes and arm posture flags.
 * Poses enter from a JSON object (GeneratePoseFromJson), from a dynamic controller response
 * (GenerateProgramPoseByResp), or from CopyOf and GenerateRandomPose. They leave as JSON through
 * saveAsJsonPose. Angles are kept in degrees inside the object, while the JSON form carries them
 * in radians, so reading converts radians to degrees and writing converts back. The JSON and
 * response methods catch exceptions and return a StatusCode instead, using -255 with the exception
 * message.
 */
using Lanvilia.IR.Types;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection.Emit;
using System.Text;

namespace Lanvilia.IR.ProgramPoses
{
    public class ProgramPose
    {
        /// <summary>
        /// 示教点ID
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 示教点坐标数据
        /// </summary>
        public ProgramPoseData PoseData { get; set; }
        /// <summary>
        /// 示教点名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        ///注解
        /// </summary>
        public string Comment { get; set; }

        #region 构造函数，初始化
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProgramPose()
        {
            // -1 is the id before any is assigned; GeneratePoseFromJson, GenerateRandomPose and
            // CopyOf overwrite it.
            Id = -1;
            // Created here because every method below writes straight into PoseData's nested
            // members without creating PoseData first.
            PoseData = new ProgramPoseData();
            Name = "";
            Comment = "";
        }

        #endregion
        #region Json可视化功能的示教点转换与保存
        /// <summary>
        /// 已知一个Json格式的示教点对象，解析转换成ProgramPose对象的参数
        /// </summary>
        /// <param name="pose">Json格式的示教点对象</param>
        /// <returns></returns>
        public StatusCode GeneratePoseFromJson(JObject pose)
        {
            try
            {
                // Fields are assigned one by one, so if a later read throws, the fields already
                // set keep their new values and the object is left partly updated while -255 is
                // returned.
                Id = (int)pose["id"];
                Name = (string)pose["name"];
                Comment = (string)pose["comment"];
                string posetype = (string)pose["poseType"];
                // The type match ignores case, so "Joint" and "JOINT" both select the joint
                // branch; a missing poseType or any other text falls through to Unknown.
                if (posetype is not null && posetype.ToLower().Equals("joint"))
                {
                    PoseData.Pt = PoseType.Joint;
                    // "pos" must hold at least nine numbers in radians, or the indexing throws and
                    // the catch returns -255. For example, 1.5708 becomes a J1 of about 90.
                    List<double> joints = ((JArray)pose["pos"]).ToObject<List<double>>();
                    PoseData.Joint.J1 = RadiansToDegrees(joints[0]);
                    PoseData.Joint.J2 = RadiansToDegrees(joints[1]);
                    PoseData.Joint.J3 = RadiansToDegrees(joints[2]);
                    PoseData.Joint.J4 = RadiansToDegrees(joints[3]);
                    PoseData.Joint.J5 = RadiansToDegrees(joints[4]);
                    PoseData.Joint.J6 = RadiansToDegrees(joints[5]);
                    PoseData.Joint.J7 = RadiansToDegrees(joints[6]);
                    PoseData.Joint.J8 = RadiansToDegrees(joints[7]);
                    PoseData.Joint.J9 = RadiansToDegrees(joints[8]);
                }
                else if (posetype is not null && posetype.ToLower().Equals("cart"))
                {
                    #region 坐标值解析
                    PoseData.Pt = PoseType.Cart;
                    // The first three entries are linear values copied unchanged; the last three
                    // are angles in radians, read in C, B, A order and converted to degrees.
                    List<double> doubles = ((JArray)pose["pos"]).ToObject<List<double>>();
                    PoseData.CartData.BaseCart.Position.X = doubles[0];
                    PoseData.CartData.BaseCart.Position.Y = doubles[1];
                    PoseData.CartData.BaseCart.Position.Z = doubles[2];
                    PoseData.CartData.BaseCart.Position.C = RadiansToDegrees(doubles[3]);
                    PoseData.CartData.BaseCart.Position.B = RadiansToDegrees(doubles[4]);
                    PoseData.CartData.BaseCart.Position.A = RadiansToDegrees(doubles[5]);
                    // uf and tf are read only for Cartesian poses; a joint pose keeps whatever
                    // frame indexes it already had.
                    PoseData.CartData.Uf = (int)pose["uf"];
                    PoseData.CartData.Tf = (int)pose["tf"];
                    PoseData.CartData.BaseCart.Posture.WristFlip = (int)pose["posture"]["wristFlip"];
                    PoseData.CartData.BaseCart.Posture.ArmUpDown = (int)pose["posture"]["armUpDown"];
                    PoseData.CartData.BaseCart.Posture.ArmBackFront = (int)pose["posture"]["armBackFront"];
                    PoseData.CartData.BaseCart.Posture.ArmLeftRight = (int)pose["posture"]["armLeftRight"];
                    // turnCircle is replaced with the JSON list at whatever length the JSON
                    // supplies, with no check for nine entries.
                    PoseData.CartData.BaseCart.Posture.TurnCircle = ((JArray)pose["posture"]["turnCircle"]).ToObject<List<int>>();
                    #endregion
                }
                else
                {
                    // An unknown type still returns OK, and only Pt changes; the coordinate fields
                    // keep their earlier values.
                    PoseData.Pt = PoseType.Unknown;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                // -255 is the general failure code here, and it carries the exception text for the
                // caller.
                return new StatusCode(-255, ex.Message);
            }
        }
        /// <summary>
        /// 根据轴对象生成jsonPose的函数
        /// </summary>
        /// <param name="jsonPose">轴对象</param>
        /// <returns></returns>
        internal StatusCode saveAsJsonPose(JObject jsonPose)
        {
            //id,name,comment
            try
            {
                // Writes into the caller's object, so any keys it already holds that are not
                // listed here are kept.
                jsonPose["id"] = Id;
                jsonPose["name"] = Name;
                jsonPose["comment"] = Comment;
                // Frame indexes and posture are written for every pose type, including joint
                // poses, so the JSON always carries them.
                jsonPose["tf"] = PoseData.CartData.Tf;
                jsonPose["uf"] = PoseData.CartData.Uf;
                // The enum name in lower case gives "joint" or "cart", which is the text
                // GeneratePoseFromJson accepts. Unknown is written as "unknown" before the branch
                // below rejects it.
                jsonPose["poseType"] = PoseData.Pt.ToString().ToLower();
                // An existing posture object is reused and its four flags overwritten, so extra
                // keys inside it survive.
                if (jsonPose["posture"] is null)
                {
                    jsonPose["posture"] = new JObject();
                }
                jsonPose["posture"]["armUpDown"] = PoseData.CartData.BaseCart.Posture.ArmUpDown;
                jsonPose["posture"]["armBackFront"] = PoseData.CartData.BaseCart.Posture.ArmBackFront;
                jsonPose["posture"]["armLeftRight"] = PoseData.CartData.BaseCart.Posture.ArmLeftRight;
                jsonPose["posture"]["wristFlip"] = PoseData.CartData.BaseCart.Posture.WristFlip;
                // A new array replaces any earlier turnCircle, so values from an older save are
                // not appended to.
                jsonPose["posture"]["turnCircle"] = new JArray();
                foreach (int item in PoseData.CartData.BaseCart.Posture.TurnCircle)
                {
                    ((JArray)jsonPose["posture"]["turnCircle"]).Add(item);
                }
                // pos is reset before filling. A joint pose gets nine radian values; a Cartesian
                // pose gets X, Y, Z and then C, B, A converted to radians.
                jsonPose["pos"] = new JArray();
                if (PoseData.Pt == PoseType.Joint)
                {
                    //首先argument为关节坐标时的情况
                    ((JArray)jsonPose["pos"]).Add(DegreesToRadians(PoseData.Joint.J1));
                    ((JArray)jsonPose["pos"]).Add(DegreesToRadians(PoseData.Joint.J2));
                    ((JArray)jsonPose["pos"]).Add(DegreesToRadians(PoseData.Joint.J3));
                    ((JArray)jsonPose["pos"]).Add(DegreesToRadians(PoseData.Joint.J4));
                    ((JArray)jsonPose["pos"]).Add(DegreesToRadians(PoseData.Joint.J5));
                    ((JArray)jsonPose["pos"]).Add(DegreesToRadians(PoseData.Joint.J6));
                    ((JArray)jsonPose["pos"]).Add(DegreesToRadians(PoseData.Joint.J7));
                    ((JArray)jsonPose["pos"]).Add(DegreesToRadians(PoseData.Joint.J8));
                    ((JArray)jsonPose["pos"]).Add(DegreesToRadians(PoseData.Joint.J9));
                }
                else if (PoseData.Pt == PoseType.Cart)
                {
                    #region 后笛卡尔坐标值
                    ((JArray)jsonPose["pos"]).Add(PoseData.CartData.BaseCart.Position.X);
                    ((JArray)jsonPose["pos"]).Add(PoseData.CartData.BaseCart.Position.Y);
                    ((JArray)jsonPose["pos"]).Add(PoseData.CartData.BaseCart.Position.Z);
                    ((JArray)jsonPose["pos"]).Add(DegreesToRadians(PoseData.CartData.BaseCart.Position.C));
                    ((JArray)jsonPose["pos"]).Add(DegreesToRadians(PoseData.CartData.BaseCart.Position.B));
                    ((JArray)jsonPose["pos"]).Add(DegreesToRadians(PoseData.CartData.BaseCart.Position.A));
                    #endregion
                }
                else
                {
                    // By this point the header fields, posture and an empty pos have already been
                    // written into jsonPose, even though the call reports failure.
                    return StatusCode.UnsupportedParameter;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                // The message goes to the debug output, and the failure is also returned to the
                // caller.
                Debug.WriteLine(ex.Message);
                return new StatusCode(-255, ex.Message);
            }
        }
        /// <summary>
        /// Writes the id, name and comment on separate lines, then appends PoseData's own text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("ID: " + this.Id.ToString() + "\n");
            sb.Append("Name: " + this.Name + "\n");
            sb.Append("Comment: " + this.Comment + "\n");
            sb.Append(PoseData.ToString());
            return sb.ToString();
        }
        /// <summary>
        /// Example: Math.PI / 2 gives 90.
        /// </summary>
        private double RadiansToDegrees(double radians) => radians * 180 / Math.PI;
        /// <summary>
        /// Example: 90 gives about 1.5708; this inverts RadiansToDegrees, so a JSON read followed
        /// by a save returns the same radians apart from rounding.
        /// </summary>
        private double DegreesToRadians(double degrees) => degrees * Math.PI / 180;
        #endregion

        #region 产生随机示教点对象

        /// <summary>
        /// 产生随机的示教点对象，ID为不可变量，这里和Chart不同
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static ProgramPose GenerateRandomPose(int index)
        {
            Random random = new Random();
            ProgramPose random_pose = new ProgramPose();
            random_pose.Id = index;
            // Random.Next excludes its upper bound, so names are 1 to 10 characters long and
            // comments are 2 to 50.
            random_pose.Name = Util.GenerateRandomString(random.Next(1, 11), random);
            random_pose.Comment = Util.GenerateRandomString(random.Next(2, 51), random);
            // Next(1, 3) yields 1 or 2, so Cartesian and joint poses are each chosen with about
            // even odds.
            if (random.Next(1, 3) == 1)
            {
                random_pose.PoseData.Pt = PoseType.Cart;
                // Next(-1, 2) yields -1, 0 or 1, the same range used for the posture flags and
                // turn counts below.
                random_pose.PoseData.CartData.Uf = random.Next(-1, 2);
                random_pose.PoseData.CartData.Tf = random.Next(-1, 2);
                // NextDouble lies in [0, 1), so the position lies in [-400, 400); for example,
                // 0.25 gives -200.
                random_pose.PoseData.CartData.BaseCart.Position.X = random.NextDouble() * 800 - 400;
                random_pose.PoseData.CartData.BaseCart.Position.Y = random.NextDouble() * 800 - 400;
                random_pose.PoseData.CartData.BaseCart.Position.Z = random.NextDouble() * 800 - 400;
                // Angles lie in [-360, 360) degrees; for example, 0.75 gives 180.
                random_pose.PoseData.CartData.BaseCart.Position.C = random.NextDouble() * 720 - 360;
                random_pose.PoseData.CartData.BaseCart.Position.B = random.NextDouble() * 720 - 360;
                random_pose.PoseData.CartData.BaseCart.Position.A = random.NextDouble() * 720 - 360;
            }
            else
            {
                random_pose.PoseData.Pt = PoseType.Joint;
                random_pose.PoseData.Joint.J1 = random.NextDouble() * 720 - 360;
                random_pose.PoseData.Joint.J2 = random.NextDouble() * 720 - 360;
                random_pose.PoseData.Joint.J3 = random.NextDouble() * 720 - 360;
                random_pose.PoseData.Joint.J4 = random.NextDouble() * 720 - 360;
                random_pose.PoseData.Joint.J5 = random.NextDouble() * 720 - 360;
                random_pose.PoseData.Joint.J6 = random.NextDouble() * 720 - 360;
                random_pose.PoseData.Joint.J7 = random.NextDouble() * 720 - 360;
                random_pose.PoseData.Joint.J8 = random.NextDouble() * 720 - 360;
                random_pose.PoseData.Joint.J9 = random.NextDouble() * 720 - 360;
            }
            // The posture and nine turn counts are filled for both pose types, so a joint pose
            // saved to JSON still carries a complete posture.
            random_pose.PoseData.CartData.BaseCart.Posture.TurnCircle = new List<int>();
            for (int i = 0; i < 9; i++)
            {
                random_pose.PoseData.CartData.BaseCart.Posture.TurnCircle.Add(random.Next(-1, 2));
            }
            random_pose.PoseData.CartData.BaseCart.Posture.ArmUpDown = random.Next(-1, 2);
            random_pose.PoseData.CartData.BaseCart.Posture.ArmBackFront = random.Next(-1, 2);
            random_pose.PoseData.CartData.BaseCart.Posture.ArmLeftRight = random.Next(-1, 2);
            random_pose.PoseData.CartData.BaseCart.Posture.WristFlip = random.Next(-1, 2);
            // Uses the ToString override above to log the generated pose.
            Debug.WriteLine(random_pose);
            return random_pose;
        }

        /// <summary>
        /// 已知预输入值，复制这个pose的值
        /// </summary>
        /// <param name="pose"></param>
        /// <returns></returns>
        public static ProgramPose CopyOf(ProgramPose pose)
        {
            // The copy gets its own PoseData from the constructor, so later edits to either pose
            // do not reach the other through the copied value fields. A null argument throws here.
            ProgramPose newpose = new ProgramPose();
            newpose.Id = pose.Id;
            newpose.Name = pose.Name;
            newpose.Comment = pose.Comment;
            newpose.PoseData.Pt = pose.PoseData.Pt;
            newpose.PoseData.CartData.Uf = pose.PoseData.CartData.Uf;
            newpose.PoseData.CartData.Tf = pose.PoseData.CartData.Tf;
            // Only the coordinates that match the pose type are copied; the other set keeps the
            // defaults of a new ProgramPoseData.
            if (newpose.PoseData.Pt == PoseType.Joint)
            {
                newpose.PoseData.Joint.J1 = pose.PoseData.Joint.J1;
                newpose.PoseData.Joint.J2 = pose.PoseData.Joint.J2;
                newpose.PoseData.Joint.J3 = pose.PoseData.Joint.J3;
                newpose.PoseData.Joint.J4 = pose.PoseData.Joint.J4;
                newpose.PoseData.Joint.J5 = pose.PoseData.Joint.J5;
                newpose.PoseData.Joint.J6 = pose.PoseData.Joint.J6;
                newpose.PoseData.Joint.J7 = pose.PoseData.Joint.J7;
                newpose.PoseData.Joint.J8 = pose.PoseData.Joint.J8;
                newpose.PoseData.Joint.J9 = pose.PoseData.Joint.J9;
            }
            if (newpose.PoseData.Pt == PoseType.Cart)
            {
                newpose.PoseData.CartData.BaseCart.Position.X = pose.PoseData.CartData.BaseCart.Position.X;
                newpose.PoseData.CartData.BaseCart.Position.Y = pose.PoseData.CartData.BaseCart.Position.Y;
                newpose.PoseData.CartData.BaseCart.Position.Z = pose.PoseData.CartData.BaseCart.Position.Z;
                newpose.PoseData.CartData.BaseCart.Position.C = pose.PoseData.CartData.BaseCart.Position.C;
                newpose.PoseData.CartData.BaseCart.Position.B = pose.PoseData.CartData.BaseCart.Position.B;
                newpose.PoseData.CartData.BaseCart.Position.A = pose.PoseData.CartData.BaseCart.Position.A;
            }
            newpose.PoseData.CartData.BaseCart.Posture.ArmBackFront = pose.PoseData.CartData.BaseCart.Posture.ArmBackFront;
            newpose.PoseData.CartData.BaseCart.Posture.ArmUpDown = pose.PoseData.CartData.BaseCart.Posture.ArmUpDown;
            newpose.PoseData.CartData.BaseCart.Posture.ArmLeftRight = pose.PoseData.CartData.BaseCart.Posture.ArmLeftRight;
            newpose.PoseData.CartData.BaseCart.Posture.WristFlip = pose.PoseData.CartData.BaseCart.Posture.WristFlip;
            // A new list is built from the source entries so the two poses do not share one
            // TurnCircle; the source list must not be null.
            newpose.PoseData.CartData.BaseCart.Posture.TurnCircle = new List<int>(pose.PoseData.CartData.BaseCart.Posture.TurnCircle.ToArray());
            return newpose;
        }

        /// <summary>
        /// resp is dynamic, so each member path is resolved at run time; a missing member or a
        /// value that cannot convert throws and is returned as -255.
        /// </summary>
        internal StatusCode GenerateProgramPoseByResp(dynamic resp, PoseType posType)
        {
            try
            {
                // Pt is set before any value is read, so it stays changed even when reading fails
                // or the type is unsupported.
                PoseData.Pt = posType;
                if (posType == PoseType.Joint)
                {
                    // Joint values come from result.data.data and are assigned as received, with
                    // no unit conversion.
                    PoseData.Joint.J1 = resp.param.result.data.data[0];
                    PoseData.Joint.J2 = resp.param.result.data.data[1];
                    PoseData.Joint.J3 = resp.param.result.data.data[2];
                    PoseData.Joint.J4 = resp.param.result.data.data[3];
                    PoseData.Joint.J5 = resp.param.result.data.data[4];
                    PoseData.Joint.J6 = resp.param.result.data.data[5];
                    PoseData.Joint.J7 = resp.param.result.data.data[6];
                    PoseData.Joint.J8 = resp.param.result.data.data[7];
                    PoseData.Joint.J9 = resp.param.result.data.data[8];
                }
                else if (posType == PoseType.Cart)
                {
                    // Cartesian values come from result.data.pose.data, a different path from
                    // joint values, and are also assigned without conversion.
                    PoseData.CartData.BaseCart.Position.X = resp.param.result.data.pose.data[0];
                    PoseData.CartData.BaseCart.Position.Y = resp.param.result.data.pose.data[1];
                    PoseData.CartData.BaseCart.Position.Z = resp.param.result.data.pose.data[2];
                    PoseData.CartData.BaseCart.Position.C = resp.param.result.data.pose.data[3];
                    PoseData.CartData.BaseCart.Position.B = resp.param.result.data.pose.data[4];
                    PoseData.CartData.BaseCart.Position.A = resp.param.result.data.pose.data[5];
                    // The response uses snake_case posture names, which map to the four posture
                    // properties.
                    PoseData.CartData.BaseCart.Posture.WristFlip = resp.param.result.data.posture.wrist_flip;
                    PoseData.CartData.BaseCart.Posture.ArmUpDown = resp.param.result.data.posture.arm_up_down;
                    PoseData.CartData.BaseCart.Posture.ArmBackFront = resp.param.result.data.posture.arm_back_front;
                    PoseData.CartData.BaseCart.Posture.ArmLeftRight = resp.param.result.data.posture.arm_left_right;
                    // Writes by index into the existing TurnCircle, so that list must already hold
                    // at least nine entries, or the assignment throws and -255 is returned.
                    for (int index = 0; index < 9; index++)
                    {
                        PoseData.CartData.BaseCart.Posture.TurnCircle[index] = resp.param.result.data.posture.turn_cycle.data[index];
                    }
                }
                else
                {
                    // Unknown or any other type returns InterfaceNotImplemented with no
                    // coordinates read.
                    return StatusCode.InterfaceNotImplemented;
                }
                return StatusCode.OK;
            }
            catch (Exception e)
            {
                return new StatusCode(-255, e.Message);
            }
        }
        #endregion
    }
}
