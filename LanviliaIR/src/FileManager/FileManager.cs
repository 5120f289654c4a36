/*
 * Wraps a robot controller's HTTP file service. Most operations POST a JSON body with a cmd field
 * to the base URL and read back JSON in which statusCode 1000 means success and param.result holds
 * the answer. Files live under robot_data/ in one of four directories chosen by FileType, and user
 * and block programs are stored as several sibling files that share a base name. WriteFile,
 * Upload, ReadFile, Delete and Download call IsExist before acting, and RequestStatus maps
 * transport failures to StatusCode values. Search lists all four directories, and Downloads
 * fetches named files by GET into a temporary folder and zips them.
 */
using System.Text;
using System;
using Lanvilia.IR.Common;
using Lanvilia.IR.Types;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using RestSharp;
using Newtonsoft.Json;
using System.IO.Compression;
using FileType = Lanvilia.IR.Types.FileType;

namespace Lanvilia.IR.FileManager
{
    /// <summary>
    /// Holds one RestClient bound to one controller address for the object's lifetime. Each method
    /// builds a fresh request and runs it synchronously through Client.Execute.
    /// </summary>
    class FileManager : IFileManager
    {
        /// <summary>
        /// The port comes from a shared constant, so every instance uses the same port and only the
        /// IP differs.
        /// </summary>
        private const int Port = Const.CONTROLLER_WEB_SERVICE_PORT;
        private const string Protocol = "http";
        /// <summary>
        /// Set only by the constructor. GetBaseUrl reads it, and the client is built from that URL
        /// once, at construction.
        /// </summary>
        private string controllerIP;

        /// <summary>
        /// These directory names are relative; every controller path built here puts robot_data/ in
        /// front of them, e.g. robot_data/progs/plains/prog.xml.
        /// </summary>
        private const string ProgramsDirName = "progs/plains";
        private const string BlockProgramsDirName = "progs/blocks";
        private const string TmpDirName = "progs/robot_tmp";
        private const string TrajectoryProgramsDirName = "progs/trajectory";


        /// <summary>
        /// Backing field for Client. Delete, GetFileServiceVersion and ListFiles use it directly
        /// and the other methods go through the property, but both reach the same instance.
        /// </summary>
        private RestClient _client;

        /// <summary>
        /// Used only by Downloads, which appends the file name and sends a GET. Download instead
        /// POSTs a JSON body to filetransfertool/download.
        /// </summary>
        private const string DownloadFileUri = "filetransfertool/download/";

        private RestClient Client
        {
            get => _client;
            set => _client = value;
        }


        public FileManager(string controllerIP)
        {
            this.controllerIP = controllerIP;
            Client = new RestClient(GetBaseUrl());
        }


        public int GetPort()
        {
            return Port;
        }

        public string GetProtocol()
        {
            return Protocol;
        }

        public string GetBaseUrl()
        {
            return $"{Protocol}://{controllerIP}:{Port}";
        }



        /// <summary>
        /// Puts a backslash before regex metacharacters so that a name can be matched literally,
        /// e.g. a.b(1) becomes a\.b\(1\). Backslash itself is never replaced, so the backslashes
        /// added by earlier Replace calls stay single.
        /// </summary>
        private string UnSupportWildcard(string fileName)
        {
            return fileName.Replace(".", "\\.").Replace("(", "\\(").Replace(")", "\\)").Replace("{", "\\{").Replace("}", "\\}").Replace("[", "\\[").Replace("]", "\\]").Replace("?", "\\?").Replace("+", "\\+").Replace("|", "\\|").Replace("*", "\\*").Replace("^", "\\^");
        }

        /// <summary>
        /// Reduces a RestResponse to a StatusCode. RestSharp counts a response as successful only
        /// when the transport completed and the HTTP status is 2xx, so a 404 lands in the last
        /// branch, not here.
        /// </summary>
        public StatusCode RequestStatus(RestResponse response )
        {
            if(response.IsSuccessful)
            {
                return StatusCode.OK;
            }
            else
            {
                // A timeout gets its own code, so callers can tell an unreachable controller from
                // other failures.
                if (response.ResponseStatus.Equals(ResponseStatus.TimedOut))
                {
                    Console.WriteLine(response.ErrorMessage);
                    return StatusCode.TimeOut;
                }
                else
                {
                    Console.WriteLine(response.ResponseStatus);
                    Console.WriteLine(response.ErrorMessage);
                    Console.WriteLine((int)response.StatusCode);
                    // Every other failure becomes an ad hoc StatusCode that carries the error
                    // message. Callers compare against StatusCode.OK, so any such value makes them
                    // return it straight away.
                    return new StatusCode(-255, response.ErrorMessage);
                }
            }
        }


        /// <summary>
        /// Maps each type to its directory. An unlisted value logs and yields null, and string
        /// concatenation in the callers turns null into an empty path segment.
        /// </summary>
        private string GetDirName(FileType fileType)
        {
            switch (fileType)
            {
                case FileType.UserProgram:
                    return ProgramsDirName;
                case FileType.TrajectoryProgram:
                    return TrajectoryProgramsDirName;
                case FileType.BlockProgram:
                    return BlockProgramsDirName;
                case FileType.TmpFile:
                    return TmpDirName;
                default:
                    Console.WriteLine("type error: "+ fileType.ToString());
                    return null;
            }
        }

        /// <summary>
        /// Asks the controller whether a name exists in the type's directory. Program types and
        /// file types use different commands and opposite result conventions. A transport failure
        /// is returned as is, so callers that test only for OK treat it the same as a missing file.
        /// </summary>
        private StatusCode IsExist(string fileName, FileType fileType)
        {
            string dirName = GetDirName(fileType);

            if (fileType == FileType.UserProgram || fileType == FileType.BlockProgram)
            {            
                RestRequest request = new RestRequest("", Method.Post);
                // Program types send the bare name with no extension, e.g.
                // robot_data/progs/plains/prog, to is_prog_exist.
                var param = new { cmd = "is_prog_exist", param = "robot_data/" + dirName + "/" + fileName };
                request.AddJsonBody(param);

                RestResponse response = Client.Execute(request);
                StatusCode ret = RequestStatus(response);
                if (ret != StatusCode.OK)
                {
                    return ret;
                }

                dynamic content = JsonConvert.DeserializeObject(response.Content);
                
                // is_prog_exist reports a present program as result 0. Any other value becomes
                // ProgramNotFound.
                if(content.param.result == 0)
                {
                    return StatusCode.OK;
                }
                else
                {
                    return StatusCode.ProgramNotFound;
                }
            }
            else
            {
                // A trajectory name gets .trajectory appended, while a temp name is sent exactly
                // as given.
                string fileName0 = AddfileNameSuffix(fileName, fileType);
                RestRequest request = new RestRequest("", Method.Post);
                var param = new { cmd = "is_exist", param = "robot_data/" + dirName + "/" + fileName0 };
                request.AddJsonBody(param);

                RestResponse response = Client.Execute(request);

                StatusCode ret = RequestStatus(response);
                if (ret != StatusCode.OK)
                {
                    return ret;
                }                

                dynamic content = JsonConvert.DeserializeObject(response.Content);
                // is_exist uses -1 for missing, and every other result counts as present, which is
                // the opposite of is_prog_exist above.
                if (content.param.result != -1)
                {
                    return StatusCode.OK;
                }
                else
                {
                    return StatusCode.FileNotFound;
                }
            }
        }

        /// <summary>
        /// Writes text content to the controller with write_file. destFilePath is sent exactly as
        /// given, with no robot_data/ prefix, unlike Upload, so the caller supplies the full
        /// controller-side path. Only the transport result from RequestStatus is returned; the
        /// reply's statusCode is not read.
        /// </summary>
        public StatusCode WriteFile(string destFilePath, string content, bool overWriting = false, FileType ft = FileType.UserProgram)
        {   
            // Only the last path segment is checked for existence (by bare name, as IsExist adds
            // the type's extension), and the write itself goes to destFilePath unchanged. If the
            // existence check fails for a network reason, the write still goes ahead.
            StatusCode exist = IsExist(ft == FileType.TmpFile ? Path.GetFileName(destFilePath) : Path.GetFileNameWithoutExtension(destFilePath), ft);
            if (exist == StatusCode.OK && overWriting == false)
            {
                return StatusCode.FileAlreadyExist;
            }
            
            RestRequest request = new RestRequest("", Method.Post);
            var param = new { cmd = "write_file", param = destFilePath, type = "", file_content = content };
            
            request.AddJsonBody(param);

            RestResponse response = Client.Execute(request);

            StatusCode ret = RequestStatus(response);

            return ret;
        }

        /// <summary>
        /// Copies a local file into the type's controller directory under its own file name. For
        /// program types the sibling files are copied too. Files go one request at a time, and the
        /// first failure stops the loop, leaving any files already written on the controller.
        /// </summary>
        public StatusCode Upload(string filePath, FileType ft, bool overWriting = false)
        {
            string ext = Path.GetExtension(filePath);
            // Extension gate: .xml for user programs, .trajectory for trajectories and .block for
            // block programs. A temp file passes with any extension.
            if ((ft == FileType.UserProgram && ext != ".xml") ||
                (ft == FileType.TrajectoryProgram && ext != ".trajectory") ||
                (ft == FileType.BlockProgram && ext != ".block"))
            {
                return StatusCode.UnsupportedFileType;
            }            

            string dirName = GetDirName(ft);

            // The existence check takes the bare name, as Delete and ReadFile pass it; only a temp
            // file keeps its extension.
            StatusCode exist = IsExist(ft == FileType.TmpFile ? Path.GetFileName(filePath) : Path.GetFileNameWithoutExtension(filePath), ft);
            if (exist == StatusCode.OK && overWriting == false)
            {
                return StatusCode.FileAlreadyExist;
            }

            // Siblings are found next to filePath by swapping the extension. For example, prog.xml
            // sends prog.json and then prog.xml, and prog.block sends prog.json, prog.block and
            // then prog.xml.
            if (ft == FileType.UserProgram || ft == FileType.BlockProgram)
            {
                var json = Path.ChangeExtension(filePath, ".json");
                List<string> fileList = new List<string> { json, filePath };
                if (ft == FileType.BlockProgram)
                {
                    var xml = Path.ChangeExtension(filePath, ".xml");
                    fileList.Add(xml);
                }

                foreach (var file in fileList)
                {
                    string fileName = Path.GetFileName(file);
                    RestRequest request = new RestRequest("", Method.Post);
                    // Each file is read as UTF-8 text. A missing sibling makes File.ReadAllText
                    // throw, and this method does not catch it.
                    var content = File.ReadAllText(file, Encoding.UTF8);
                    var param = new { cmd = "write_file", param = "robot_data/" + dirName + "/" + fileName, type = "", file_content = content };

                    request.AddJsonBody(param);

                    RestResponse response = Client.Execute(request);

                    StatusCode ret = RequestStatus(response);
                    if (ret != StatusCode.OK)
                    {
                        return ret;
                    }

                    dynamic content0 = JsonConvert.DeserializeObject(response.Content);
                    // A 2xx reply can still carry a controller failure. Only statusCode 1000
                    // counts as success, and otherwise the controller's result text is logged.
                    if ((int)content0.statusCode != 1000)
                    {
                        System.Console.WriteLine(content0.result);
                        return StatusCode.OtherReason;
                    }
                }
                return StatusCode.OK;
            }
            else
            {
                // Trajectory and temp files are a single file, so one write_file request is
                // enough.
                string fileName = Path.GetFileName(filePath);
                RestRequest request = new RestRequest("", Method.Post);
                var content = File.ReadAllText(filePath, Encoding.UTF8);
                var param = new { cmd = "write_file", param = "robot_data/" + dirName + "/" + fileName, type = "", file_content = content };

                request.AddJsonBody(param);

                RestResponse response = Client.Execute(request);

                StatusCode ret = RequestStatus(response);
                if (ret != StatusCode.OK)
                {
                    return ret;
                }

                dynamic content0 = JsonConvert.DeserializeObject(response.Content);
                if ((int)content0.statusCode != 1000)
                {
                    System.Console.WriteLine(content0.result);
                    return StatusCode.OtherReason;
                }
                else
                {
                    return StatusCode.OK;
                }
            }                   
        }

        /// <summary>
        /// Removes a file or program from the type's directory after confirming that it exists.
        /// fileName is the bare name for program and trajectory types and the full name for temp
        /// files, matching what IsExist expects.
        /// </summary>
        public StatusCode Delete(string fileName, FileType ft)
        {
            string fileName0 = fileName;
            StatusCode exist = IsExist(fileName0, ft);
            // Any non-OK from IsExist, including a timeout, is reported as FileNotFound.
            if (exist != StatusCode.OK)
            {
                return StatusCode.FileNotFound;
            }

            string dirName = GetDirName(ft);

            RestRequest request = new RestRequest("", Method.Post);
            // Only this request, the two download requests and the version query set a 5 second
            // timeout; the others use the client default.
            request.Timeout = TimeSpan.FromSeconds(5);
            string ap;
            // Non-temp types get .* after the bare name. For example, prog as a UserProgram sends
            // robot_data/progs/plains/prog.*. Temp files are sent with their name unchanged.
            if (ft == FileType.TmpFile)
            {
                ap = "";
            }
            else
            {
                ap = ".*";
            }
            var param = new { cmd = "delete_file_or_folder", param = "robot_data/" + dirName + "/" + fileName0 + ap };
            request.AddJsonBody(param);

            RestResponse response = _client.Execute(request);

            StatusCode ret = RequestStatus(response);
            if (ret != StatusCode.OK)
            {
                return ret;
            }

            dynamic content0 = JsonConvert.DeserializeObject(response.Content);
            // As in Upload, a 2xx reply only counts when statusCode is 1000.
            if ((int)content0.statusCode != 1000)
            {
                Console.WriteLine(content0.result);
                return StatusCode.OtherReason;
            }
            else
            {
                return StatusCode.OK;
            }
        }

        /// <summary>
        /// pattern is a .NET regular expression matched anywhere in each listed name, so prog also
        /// matches myprog2.xml, and an unescaped dot matches any character. The status is OK when
        /// at least one of the four directories could be listed.
        /// </summary>
        public (List<string>, StatusCode) Search(string pattern)
        {
            List<string> fileList = new List<string>();

            StatusCode ret = FindAll(fileList);

            List<string> result = fileList.FindAll(delegate (string file) { return Regex.IsMatch(file, pattern); });

            return (result, ret);
        }

        /// <summary>
        /// Appends the names from all four directories, in the order user, block, trajectory, temp,
        /// to the caller's list. Every listing runs even after an earlier one fails.
        /// </summary>
        private StatusCode FindAll(List<string> fl)
        {
            StatusCode r1 = ListFiles(FileType.UserProgram, ref fl);
            StatusCode r2 = ListFiles(FileType.BlockProgram, ref fl);
            StatusCode r3 = ListFiles(FileType.TrajectoryProgram, ref fl);
            StatusCode r4 = ListFiles(FileType.TmpFile, ref fl);
            // An error is returned only when all four listings fail, and then r1 stands for all of
            // them. A partial failure still gives OK with a partial list.
            if (r1 != StatusCode.OK && r2 != StatusCode.OK && r3 != StatusCode.OK && r4 != StatusCode.OK)
            {
                return r1;
            }
            else
            {
                return StatusCode.OK;
            }
        }

        // A controller file has more than one files for a specific program
        // but file is accessed by this function, so we add proper suffix to filename
        private string AddfileNameSuffix(string fileName, FileType ft)
        {
            switch (ft)
            {
                case FileType.UserProgram:
                    return fileName + ".xml";
                case FileType.TrajectoryProgram:
                    return fileName + ".trajectory";
                case FileType.BlockProgram:
                    return fileName + ".block";
                case FileType.TmpFile:
                    // Temp files keep the caller's full name, extension included.
                    return fileName;
                default:
                    System.Console.WriteLine("type error: " + ft.ToString());
                    return null;
            }
        }

        /// <summary>
        /// Gives the type string sent in download request bodies; temp files are labelled
        /// TrajectoryCsv. An unknown type logs and puts null in the JSON type field.
        /// </summary>
        private string GetTypeReq(FileType ft)
        {
            switch (ft)
            {
                case FileType.UserProgram:
                    return "UserProgram";
                case FileType.TrajectoryProgram:
                    return "Trajectory";
                case FileType.BlockProgram:
                    return "BlockProgram";
                case FileType.TmpFile:
                    return "TrajectoryCsv";
                default:
                    System.Console.WriteLine("type error: " + ft.ToString());
                    return null;
            }
        }

        /// <summary>
        /// Returns the parsed JSON of a user or block program as the reply's param.result object.
        /// Other types get as far as the existence check and then return InterfaceNotImplemented,
        /// so a missing trajectory reports the IsExist status instead.
        /// </summary>
        public (object, StatusCode) ReadFile(string fileName, FileType ft)
        {
            dynamic content = null;

            // The escaped name, not the raw one, goes to IsExist and into the read path. For
            // example, my.prog becomes my\.prog.
            string fileName0 = UnSupportWildcard(fileName);
            StatusCode exist = IsExist(fileName0,ft);

            string dirName = GetDirName(ft);

            if (exist != StatusCode.OK)
            {
                return (content, exist);
            }

            // The suffix is added and then swapped for .json, so prog becomes prog.xml and then
            // prog.json, or prog.block and then prog.json. Only the JSON sibling is read.
            fileName0 = AddfileNameSuffix(fileName0, ft);

            if (ft == FileType.UserProgram || ft == FileType.BlockProgram)
            {
                fileName0 = Path.ChangeExtension(fileName0, ".json");
                RestRequest request = new RestRequest("", Method.Post);
                var param = new { cmd = "read_file", param = "robot_data/" + dirName + "/" + fileName0 , type = "json" };
                request.AddJsonBody(param);

                RestResponse response = Client.Execute(request);
                StatusCode ret = RequestStatus(response);
                if (ret != StatusCode.OK)
                {
                    return (content, ret);
                }              
                
                content = JsonConvert.DeserializeObject(response.Content);
                // A controller failure returns null with OtherReason and discards param.result.
                if ((int)content.statusCode != 1000)
                {
                    content = content.param.result;                      

                    Debug.WriteLine("file read failed: ");
                    return (null, StatusCode.OtherReason);
                }
                else
                {
                    content = content.param.result;                                   

                    Debug.WriteLine("File successfully read!");
                    
                    return (content, StatusCode.OK);
                }
            }
            else
            {
                return (null, StatusCode.InterfaceNotImplemented);
            }
        }

        /// <summary>
        /// Saves a file, or a program's sibling files, from the controller into savePath. Any
        /// non-OK existence check, including a timeout, is reported as FileNotFound.
        /// </summary>
        public StatusCode Download(string fileName, FileType ft, string savePath)
        {
            string fileName0 = fileName;
            StatusCode exist = IsExist(fileName0, ft);
            if (exist != StatusCode.OK)
            {
                return StatusCode.FileNotFound;
            }

            // The unescaped name gets the type's suffix, e.g. prog becomes prog.xml for a user
            // program.
            fileName0 = AddfileNameSuffix(fileName, ft);

            if (ft == FileType.UserProgram || ft == FileType.BlockProgram)
            {
                // Program files go into a folder named after the program, savePath/prog.
                // CreateDirectory does nothing if the folder already exists.
                string progDirName = Path.Combine(savePath, fileName);
                Directory.CreateDirectory(progDirName);

                // For a user program the files are prog.xml and prog.json; a block program adds
                // prog.xml after prog.block and prog.json.
                List<string> fileNames = new List<string> { fileName0, Path.ChangeExtension(fileName0, ".json") };
                if (ft == FileType.BlockProgram)
                {
                    fileNames.Add(Path.ChangeExtension(fileName0, ".xml"));
                }

                foreach (var fileName1 in fileNames)
                {
                    RestRequest request = new RestRequest("filetransfertool/download", Method.Post);
                    request.Timeout = TimeSpan.FromSeconds(5);

                    // Only the bare file name and the type string are sent, with no directory
                    // part.
                    var param = new { file = fileName1, type = GetTypeReq(ft) };
                    request.AddJsonBody(param);

                    RestResponse response = Client.Execute(request);

                    StatusCode ret1 = RequestStatus(response);
                    if (ret1 != StatusCode.OK)
                    {
                        return ret1;
                    }

                    byte[] rawBytes = response.RawBytes;
                    // A response without bytes is skipped silently, and the method can still end
                    // with OK.
                    if (rawBytes != null)
                    {
                        using FileStream stream = new FileStream(progDirName + Path.DirectorySeparatorChar + fileName1, FileMode.Create);
                        stream.Write(rawBytes, 0, rawBytes.Length);
                        stream.Close();
                    }
                }
                return StatusCode.OK;
            }
            else
            {
                RestRequest request = new RestRequest("filetransfertool/download", Method.Post);
                request.Timeout = TimeSpan.FromSeconds(5);

                var param = new { file = fileName0, type = GetTypeReq(ft) };
                request.AddJsonBody(param);

                RestResponse response = Client.Execute(request);

                StatusCode ret1 = RequestStatus(response);
                if (ret1 != StatusCode.OK)
                {
                    return ret1;
                }

                byte[] rawBytes = response.RawBytes;
                if (rawBytes != null)
                {
                    using FileStream stream = new FileStream(savePath + Path.DirectorySeparatorChar + fileName0, FileMode.Create);
                    stream.Write(rawBytes, 0, rawBytes.Length);
                    stream.Close();
                    return StatusCode.OK;
                }
                else
                {
                    // Here, unlike the program branch, a reply with no bytes is reported as
                    // OtherReason.
                    return StatusCode.OtherReason;
                }
            }
        }

        /// <summary>
        /// Fills version from param.result when the controller replies with statusCode 1000. On any
        /// other outcome, version keeps the caller's value.
        /// </summary>
        public StatusCode GetFileServiceVersion(ref String version)
        {
            var param = new { cmd = "get_file_service_version" };
            RestRequest request = new RestRequest("", Method.Post);
            request.Timeout = TimeSpan.FromSeconds(5);
            // Add no-cache header
            request.AddHeader("Cache-Control", "no-cache");
            request.AddJsonBody(param);
            RestResponse response = _client.Execute(request);

            if (response.IsSuccessful)
            {
                string data = response.Content;
                dynamic content = JsonConvert.DeserializeObject(data);
                if ((int)content.statusCode == 1000)
                {
                    version =  content.param.result;
                    return StatusCode.OK;
                }
            }
            else
            {
                // A timeout returns TimeOut. Every other failure, and a 2xx reply without
                // statusCode 1000, falls through to IncompatibleVersion.
                if (response.ResponseStatus.Equals(ResponseStatus.TimedOut))
                {
                    Console.WriteLine(response.ErrorMessage);
                    return StatusCode.TimeOut;
                }
                else
                {
                    Console.WriteLine(response.ResponseStatus);
                    Console.WriteLine(response.ErrorMessage);
                    Console.WriteLine((int)response.StatusCode);
                }
            }
            return StatusCode.IncompatibleVersion;
        }

        /// <summary>
        /// Builds the pick_dir_list request body for one type's directory. An unknown type logs and
        /// yields null, which is then passed to AddJsonBody as the body.
        /// </summary>
        private Object BuildParam(FileType type)
        {
            string dir;
            if (type == FileType.UserProgram)
            {
                dir = "robot_data/" + ProgramsDirName;
            }
            else if (type == FileType.BlockProgram)
            {
                dir = "robot_data/" + BlockProgramsDirName;
            }
            else if (type == FileType.TmpFile)
            {
                dir = "robot_data/" + TmpDirName;
            }
            else if (type == FileType.TrajectoryProgram)
            {
                dir = "robot_data/" + TrajectoryProgramsDirName;
            }
            else
            {
                System.Console.WriteLine("type error: " + type.ToString());
                return null;
            }
            // recursive is false, so only the directory's direct entries are listed.
            return new { cmd = "pick_dir_list", recursive = false, dir_list = dir };
        }

        /// <summary>
        /// Appends the non-folder entry names of one type's directory to fl. Each entry in
        /// param.result is read as a pair: index 0 holds the name, and index 1 holds a kind in
        /// which the text folder marks a subdirectory.
        /// </summary>
        private StatusCode ListFiles(FileType type, ref List<string> fl)
        {
            var param = BuildParam(type);
            RestRequest request = new RestRequest("", Method.Post);
            request.AddJsonBody(param);
            RestResponse response = _client.Execute(request);

            if (response.IsSuccessful)
            {
                string data = response.Content;
                dynamic content = JsonConvert.DeserializeObject(data);
                // statusCode and result are both read before the statusCode is checked.
                int statusCode = (int)content.statusCode;
                dynamic files_ = content.param.result;
                if (statusCode == 1000)
                {
                    for (int i = 0; i < files_.Count; i++)
                    {
                        // Folder entries are skipped, so only files reach the list.
                        if (files_[i][1].Value == "folder")
                        {

                        }
                        else
                        {
                            string file_ = files_[i][0].Value;
                            fl.Add(file_);
                        }
                    }
                    return StatusCode.OK;
                }
                else
                {
                    // Every failure here, timeouts included, becomes ConrollerError; this method
                    // does not use RequestStatus's TimeOut code.
                    return StatusCode.ConrollerError;
                }
            }
            else
            {
                if (response.ResponseStatus.Equals(ResponseStatus.TimedOut))
                {
                    Console.WriteLine(response.ErrorMessage);
                    return StatusCode.ConrollerError;
                }
                else
                {
                    Console.WriteLine(response.ResponseStatus);
                    Console.WriteLine(response.ErrorMessage);
                    Console.WriteLine((int)response.StatusCode);
                    return StatusCode.ConrollerError;
                }
            }
        }

        /// <summary>
        /// Fetches each named file by GET into a fresh temporary folder, zips that folder into
        /// destinationPath/archiveFileName.zip and always deletes the folder afterwards. The result
        /// records a count plus success and failure name lists.
        /// </summary>
        public DownloadResultObject Downloads(List<string> toDownloadFileNameList, string destinationPath, string archiveFileName)
        {
            var downloadResult = new DownloadResultObject();
            // The folder name is tmp- plus a 14-digit timestamp to the second, so two calls within
            // the same second pick the same name.
            var randomStr = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            string tmpDirName = destinationPath + Path.DirectorySeparatorChar + "tmp-" + randomStr;
            try
            {
                if(false == System.IO.Directory.Exists(tmpDirName))
                {
                    System.IO.Directory.CreateDirectory(tmpDirName);
                } else
                {
                    // On a collision a number from 0 to 99 is appended to the timestamp.
                    // CreateDirectory does not fail if that name exists as well.
                    tmpDirName = tmpDirName + new Random().Next(100).ToString();
                    System.IO.Directory.CreateDirectory(tmpDirName);
                }

                int downloadedFileCount = 0;
                List<string> downloadSuccessFileNameList = new List<string>();
                List<string> downloadFailedFileNameList = new List<string>();
                foreach (var fileName in toDownloadFileNameList)
                {
                    RestRequest request = new RestRequest(DownloadFileUri + fileName, Method.Get);

                    RestResponse response = Client.Execute(request);

                    // Only a failed response puts a name on the failure list. A successful
                    // response without bytes is on neither list, so the count can be lower than
                    // the number of names requested.
                    if (!response.IsSuccessful)
                    {
                        downloadFailedFileNameList.Add(fileName);
                        continue;
                    }
                    byte[] rawBytes = response.RawBytes;
                    if (rawBytes != null)
                    {
                        using FileStream fs = new FileStream(tmpDirName + Path.DirectorySeparatorChar + fileName, FileMode.Create);
                        fs.Write(rawBytes, 0, rawBytes.Length);
                        fs.Close();
                        downloadedFileCount = downloadedFileCount + 1;
                        downloadSuccessFileNameList.Add(fileName);
                    }

                }

                // pack the folder to a zip file
                if (downloadedFileCount > 0)
                {
                    // No archive is made when nothing downloaded. ZipFile.CreateFromDirectory
                    // throws if the zip already exists, and the finally block still removes the
                    // temporary folder.
                    var zipFileName = destinationPath + Path.DirectorySeparatorChar + archiveFileName + ".zip";
                    System.IO.Compression.ZipFile.CreateFromDirectory(tmpDirName, zipFileName);
                }

                downloadResult.DownloadedFileCount = downloadedFileCount;
                downloadResult.DownloadSuccessFileNameList = downloadSuccessFileNameList;
                downloadResult.DownloadFailedFileNameList = downloadFailedFileNameList;
            }
            finally
            {
                // The temporary folder is removed recursively on both success and exception, so
                // only the zip stays in destinationPath.
                if (System.IO.Directory.Exists(tmpDirName))
                {
                    System.IO.Directory.Delete(tmpDirName, true);
                }
            }
            return downloadResult;
        }
    }
}
