/*
 * Plain data holders for operation results, which callers fill with a download count and the names
 * of succeeded and failed files.
 */
using System.Collections.Generic;

namespace Lanvilia.IR.Common
{
    class ResultObject
    {
    }
    /// <summary>
    /// Neither list is created here, so both start null and must be assigned before names are
    /// added.
    /// </summary>
    public class DownloadResultObject
    {
        //下载文件数量
        public int DownloadedFileCount { get; set; }
        //下载完成文件的名称组成的List
        public List<string> DownloadSuccessFileNameList { get; set; }
        //下载文件失败文件的名称组成的List
        public List<string> DownloadFailedFileNameList { get; set; }
    }
}
