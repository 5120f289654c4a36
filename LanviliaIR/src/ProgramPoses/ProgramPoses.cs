/*
 * Reads, adds, replaces and deletes the poses kept in a program file's JSON "poses" array, where
 * each pose is matched by its integer "id". It also converts a pose between Cartesian and joint
 * form through an RPC to the controller. Each edit reads the whole file through the file manager,
 * parses it, changes the array in memory, and writes the whole document back in compact form. The
 * two read methods share a private helper that returns the array. Any index below 1 is refused
 * before the file is touched, and the editing methods turn exceptions into status -255 carrying
 * the exception message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Lanvilia.IR.Types;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Lanvilia.IR.ProgramPoses
{
    public class ProgramPoses : IProgramPoses
    {
        #region Private Fields

        private FileManager.IFileManager _fileManager;

        private RestClient _webClient;

        private string _controllerIP;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Takes the file manager, controller address and REST client from the given Arm, so this
        /// object talks to the same controller and storage as that arm.
        /// </summary>
        public ProgramPoses(Arm controller)
        {
            _fileManager = controller.FileManager;
            _controllerIP = controller.ControllerIP;
            _webClient = controller.WebClient;
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Returns the first pose whose id equals index, parsed by GeneratePoseFromJson, along with
        /// that parser's status. There is no try block here, so a parse failure or an entry with no
        /// "id" reaches the caller as an exception.
        /// </summary>
        public (ProgramPose pose, StatusCode sc) Read(string programName, int index, FileType ft = FileType.UserProgram)
        {
            ProgramPose resPose = new ProgramPose();
            // Ids start at 1, so an index of 0 or below is rejected before the file is read.
            if (index < 1)
            {
                return (null, StatusCode.IndexOutOfRange);
            }
            (JArray posesJson, StatusCode sc) = readPosesJsonFromFile(programName, ft);
            // This also covers a program with no poses, which the helper reports as OtherReason
            // rather than as an empty array.
            if (sc != StatusCode.OK) { return (null, sc); }

            foreach (JObject poseobj in posesJson)
            {
                if ((int)poseobj["id"] == index)
                {
                    StatusCode rsc = resPose.GeneratePoseFromJson(poseobj);
                    return (resPose, rsc);
                }
            }

            // When no id matches, the result is IndexOutOfRange. Delete and Write report the same
            // case as ProgramPoseNotFound.
            return (null, StatusCode.IndexOutOfRange);
        }

        /// <summary>
        /// Removes the first pose whose id equals index and saves the file. The remaining ids are
        /// not renumbered, so deleting id 2 from ids 1, 2, 3 leaves 1 and 3.
        /// </summary>
        public StatusCode Delete(string programName, int index, FileType ft = FileType.UserProgram)
        {
            try
            {
                if (index < 1) return StatusCode.IndexOutOfRange;
                // The file is read raw instead of through readPosesJsonFromFile, so an empty
                // "poses" array reaches the search and gives ProgramPoseNotFound, not OtherReason.
                var (source, sc1) = _fileManager.ReadFile(programName, ft);
                if (sc1 != StatusCode.OK) return sc1;
                JObject json = JObject.Parse(Convert.ToString(source));
                var poses = (JArray)json["poses"];
                bool isFind = false;
                foreach (JObject poseobj in poses)
                {
                    if ((int)poseobj["id"] == index)
                    {
                        isFind = true;
                        // Stopping right after Remove ends the enumeration, so the loop never
                        // continues over the changed collection. Any later duplicate of the id
                        // stays in place.
                        poses.Remove(poseobj);
                        break;
                    }
                }
                if (!isFind) return StatusCode.ProgramPoseNotFound;
                var fullname = "";
                // Only user and block programs have a target path. For any other file type the
                // edit already made in memory is dropped, nothing is written, and
                // UnsupportedFileType is returned.
                if (ft == FileType.UserProgram)
                {
                    fullname = Path.Combine("/root/robot_data/progs/plains/", programName + ".json");
                }
                else if (ft == FileType.BlockProgram)
                {
                    fullname = Path.Combine("/root/robot_data/progs/blocks/", programName + ".json");
                }
                else
                {
                    return StatusCode.UnsupportedFileType;
                }

                // Formatting.None writes the whole document back as a single line of JSON with no
                // indentation.
                var content = json.ToString(Newtonsoft.Json.Formatting.None);
                var writeResult = _fileManager.WriteFile(fullname, content, true, ft);
                if (writeResult != StatusCode.OK)
                {
                    Debug.WriteLine("文件覆写失败: " + writeResult.GetDescription());
                    return writeResult;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                return new StatusCode(-255, ex.Message);
            }
        }

        /// <summary>
        /// Converts every entry of the "poses" array, in file order, into a ProgramPose. An empty
        /// or missing array gives OtherReason and a null list, not an empty list.
        /// </summary>
        public (List<ProgramPose>, StatusCode) ReadAllPoses(string programName, FileType ft = FileType.UserProgram)
        {
            (JArray posesJson, StatusCode statusCode) = readPosesJsonFromFile(programName, ft);
            if (statusCode != StatusCode.OK) { return (null, statusCode); }
            List<ProgramPose> outList = new List<ProgramPose>();
            foreach (JObject poseobj in posesJson)
            {
                var pose = new ProgramPose();
                var sc2 = pose.GeneratePoseFromJson(poseobj);
                if (sc2 == StatusCode.OK)
                {
                    outList.Add(pose);
                }
                else
                {
                    // At the first entry that fails to parse, the method stops and returns the
                    // poses converted so far with status -255. For example, if the third of five
                    // entries fails, the caller gets a list of two poses, so a non-null list does
                    // not by itself mean success.
                    return (outList, new StatusCode(-255, "读取失败或读取不完全"));
                }
            }
            // Writes every converted pose, one per line, to the debug output before the list is
            // returned.
            Debug.WriteLine(string.Join("\n", outList));
            return (outList, StatusCode.OK);
        }

        /// <summary>
        /// Replaces the stored data of the pose with id index with value, then saves the file. The
        /// pose must already exist; Add is the method that creates a new one.
        /// </summary>
        public StatusCode Write(string programName, int index, ProgramPose value, FileType ft = FileType.UserProgram)
        {
            try
            {
                if (index < 1)
                {
                    return StatusCode.IndexOutOfRange;
                }
                var (source, sc1) = _fileManager.ReadFile(programName, ft);
                if (sc1 != StatusCode.OK)
                {
                    return sc1;
                }
                JObject json = JObject.Parse(Convert.ToString(source));
                var poses = (JArray)json["poses"];
                bool isFind = false;
                foreach (JObject poseobj in poses)
                {
                    if ((int)poseobj["id"] == index)
                    {
                        isFind = true;
                        // The matching entry is changed in place through saveAsJsonPose, so its
                        // position in the array is kept, and so is its id. If that fails, nothing
                        // is written.
                        sc1 = value.saveAsJsonPose(poseobj);
                        if (sc1 != StatusCode.OK)
                        {
                            return sc1;
                        }
                        poseobj["id"] = index;
                        break;
                    }
                }
                if (!isFind)
                {
                    return StatusCode.ProgramPoseNotFound;
                }
                // The target path is chosen only after the edit succeeds, so an unsupported file
                // type still returns UnsupportedFileType, and nothing is written.
                var fullname = "";
                if (ft == FileType.UserProgram)
                {
                    fullname = Path.Combine("/root/robot_data/progs/plains/", programName + ".json");
                }
                else if (ft == FileType.BlockProgram)
                {
                    fullname = Path.Combine("/root/robot_data/progs/blocks/", programName + ".json");
                }
                else
                {
                    return StatusCode.UnsupportedFileType;
                }

                var content = json.ToString(Newtonsoft.Json.Formatting.None);
                var writeResult = _fileManager.WriteFile(fullname, content, true, ft);
                if (writeResult != StatusCode.OK)
                {
                    Debug.WriteLine("位姿更新失败: " + writeResult.GetDescription());
                    return writeResult;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                return new StatusCode(-255, ex.Message);
            }
        }

        /// <summary>
        /// Adds value as a new pose with id index and saves the file. The id must not already be
        /// used.
        /// </summary>
        public StatusCode Add(string programName, int index, ProgramPose value, FileType ft = FileType.UserProgram)
        {
            try
            {
                if (index < 1) return StatusCode.IndexOutOfRange;
                var (source, sc1) = _fileManager.ReadFile(programName, ft);
                if (sc1 != StatusCode.OK) return sc1;
                JObject json = JObject.Parse(Convert.ToString(source));
                var poses = (JArray)json["poses"];
                // This scan over every existing id is what keeps ids unique. An index that is
                // already present returns PoseIndexDuplicated before anything changes.
                foreach (JObject poseobj in poses)
                {
                    if ((int)poseobj["id"] == index)
                    {
                        return StatusCode.PoseIndexDuplicated;
                    }
                }
                var newPoseJson = new JObject();
                // The new entry is stored under index, the id checked above, whatever id the pose
                // value carries.
                sc1 = value.saveAsJsonPose(newPoseJson);
                if (sc1 != StatusCode.OK) return sc1;
                newPoseJson["id"] = index;
                // The new entry goes to the end of the array, not into id order. Adding id 2 to
                // ids 1 and 3 leaves the order 1, 3, 2.
                poses.Add(newPoseJson);

                var fullname = "";
                if (ft == FileType.UserProgram)
                {
                    fullname = Path.Combine("/root/robot_data/progs/plains/", programName + ".json");
                }
                else if (ft == FileType.BlockProgram)
                {
                    fullname = Path.Combine("/root/robot_data/progs/blocks/", programName + ".json");
                }
                else
                {
                    return StatusCode.UnsupportedFileType;
                }

                var content = json.ToString(Newtonsoft.Json.Formatting.None);
                var writeResult = _fileManager.WriteFile(fullname, content, true, ft);
                if (writeResult != StatusCode.OK)
                {
                    Debug.WriteLine("文件写入失败: " + writeResult.GetDescription());
                    return writeResult;
                }
                return StatusCode.OK;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                return new StatusCode(-255, ex.Message);
            }
        }

        /// <summary>
        /// Returns a converted copy of pose in the requested type, leaving the input alone by
        /// working on the result of CopyOf. Only the Cart-to-Joint and Joint-to-Cart conversions
        /// call the controller.
        /// </summary>
        public (ProgramPose newpose, StatusCode sc) ConvertPose(ProgramPose pose, PoseType toType)
        {
            try
            {
                var newpose = ProgramPose.CopyOf(pose);
                // When the pose is already of the target type, the copy is returned at once and no
                // RPC is made.
                if (toType == pose.PoseData.Pt)
                {
                    return (newpose, StatusCode.OK);
                }
                if (pose.PoseData.Pt == PoseType.Cart && toType == PoseType.Joint)
                {
                    // Each conversion is a single blocking POST that gives up after 5 seconds. A
                    // timeout or error response is then caught by CheckRpcResponse.
                    var request = new RestRequest("/rpc/motion_control/axis_group/convertCartToJoint", Method.Post)
                    {
                        Timeout = TimeSpan.FromSeconds(5),
                    };
                    var convReq = new ConvertCartToJointReq();
                    StatusCode sc1 = convReq.GenerateReqFromCart(pose);
                    if (sc1 != StatusCode.OK)
                    {
                        return (null, sc1);
                    }
                    // The two parts built from the pose are wrapped in RpcParams and serialized as
                    // the JSON request body.
                    var req = new RpcParams<ConvertCartToJointReq.Data1, ConvertCartToJointReq.Data2>(convReq.data1, convReq.data2);
                    var jsonbody = JsonConvert.SerializeObject(req);
                    request.AddParameter("application/json", jsonbody, ParameterType.RequestBody);

                    var response = _webClient.Execute(request);
                    (dynamic replyBody, StatusCode trc) = Util.CheckRpcResponse(_controllerIP, response);
                    if (trc != StatusCode.OK)
                    {
                        return (null, trc);
                    }
                    // The reply fills the copy as a joint pose. If the reply cannot be read, null
                    // is returned instead of a half-filled pose.
                    sc1 = newpose.GenerateProgramPoseByResp(replyBody, PoseType.Joint);
                    if (sc1 != StatusCode.OK)
                    {
                        return (null, sc1);
                    }
                    return (newpose, StatusCode.OK);
                }
                else if (pose.PoseData.Pt == PoseType.Joint && toType == PoseType.Cart)
                {
                    var request = new RestRequest("/rpc/motion_control/axis_group/convertJointToCart", Method.Post)
                    {
                        Timeout = TimeSpan.FromSeconds(5),
                    };
                    var convReq = new ConvertJointToCartReq();
                    StatusCode sc1 = convReq.GenerateReqFromJoint(pose);
                    if (sc1 != StatusCode.OK)
                    {
                        return (null, sc1);
                    }
                    var req = new RpcParams<ConvertJointToCartReq.Data1, ConvertJointToCartReq.Data2>(convReq.data1, convReq.data2);
                    var jsonbody = JsonConvert.SerializeObject(req);
                    request.AddParameter("application/json", jsonbody, ParameterType.RequestBody);

                    var response = _webClient.Execute(request);
                    (dynamic replyBody, StatusCode trc) = Util.CheckRpcResponse(_controllerIP, response);
                    if (trc != StatusCode.OK)
                    {
                        return (null, trc);
                    }
                    // Same as the Cartesian branch in reverse: the reply fills the copy as a
                    // Cartesian pose.
                    sc1 = newpose.GenerateProgramPoseByResp(replyBody, PoseType.Cart);
                    if (sc1 != StatusCode.OK)
                    {
                        return (null, sc1);
                    }
                    return (newpose, StatusCode.OK);
                }
                // Any other pair of pose types that reaches this point is reported as
                // UnsupportedParameter.
                return (null, StatusCode.UnsupportedParameter);
            }
            catch (Exception ex)
            {
                // Unlike the file methods, only the exception message is logged here, not the full
                // stack trace.
                Debug.WriteLine(ex.Message);
                return (null, new StatusCode(-255, ex.Message));
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// 读取点位程序Json中"poses"键下的点位数组
        /// </summary>
        private (JArray, StatusCode) readPosesJsonFromFile(string programName, FileType ft = FileType.UserProgram)
        {
            // Any read failure status from the file manager is passed on unchanged with a null
            // array.
            var (programContent, sc) = _fileManager.ReadFile(programName, ft);
            if (sc != StatusCode.OK) { return (null, sc); }
            JObject json = JObject.Parse(Convert.ToString(programContent));
            // The cast throws if "poses" exists but is not a JSON array. This helper has no try
            // block, so that exception reaches Read or ReadAllPoses.
            var poses = (JArray)json["poses"];
            // A missing key and an empty array are both treated as an error, so callers never
            // receive an empty array together with OK.
            if (poses == null || poses.Count < 1) { return (null, StatusCode.OtherReason); }
            return (poses, StatusCode.OK);
        }

        #endregion Private Methods
    }
}
