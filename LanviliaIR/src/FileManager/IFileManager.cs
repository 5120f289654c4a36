using Lanvilia.IR.Common;
using Lanvilia.IR.Types;
using System.Collections.Generic;

namespace Lanvilia.IR.FileManager
{
    /// <summary>
    /// Every file is resolved under the directory that matches its FileType, so the same name can
    /// refer to different files in different types. By default a write refuses to overwrite an
    /// existing file.
    /// </summary>
    public interface IFileManager
    {
        /// <summary>
        /// 获取文件服务的版本号
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        StatusCode GetFileServiceVersion(ref string version);

        /// <summary>
        /// 写文件
        /// </summary>
        /// <param name="destFilePath"></param>
        /// <param name="content"></param>
        /// <param name="overWriting"></param>
        /// <param name="ft"></param>
        /// <returns></returns>
        StatusCode WriteFile(string destFilePath, string content, bool overWriting = false, FileType ft=FileType.UserProgram);

        /// <summary>
        /// 上传文件，filePath:要上传的文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="ft"></param>
        /// <param name="overWriting"></param>
        /// <returns></returns>
        StatusCode Upload(string filePath, FileType ft, bool overWriting = false);

        /// <summary>
        /// 读取文件内容
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="ft"></param>
        /// <returns></returns>
        (object, StatusCode) ReadFile(string fileName, FileType ft);

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="ft"></param>
        /// <returns></returns>
        StatusCode Delete(string fileName, FileType ft);

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="ft"></param>
        /// <param name="savePath"></param>
        /// <returns></returns>
        StatusCode Download(string fileName, FileType ft, string savePath);

        /// <summary>
        /// 搜索文件
        /// </summary>
        /// <param name="pattern"></param>
        /// <returns></returns>
        (List<string>, StatusCode) Search(string pattern);

        /// <summary>
        /// 一次性下载多个文件
        /// </summary>
        /// <param name="toDownloadFileNameList"></param>
        /// <param name="destinationPath"></param>
        /// <param name="archiveFileName"></param>
        /// <returns></returns>
        DownloadResultObject Downloads(List<string> toDownloadFileNameList, string destinationPath, string archiveFileName);
    }
}
