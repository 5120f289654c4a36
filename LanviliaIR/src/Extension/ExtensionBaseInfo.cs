/*
 * Holds descriptive metadata for an extension and renders a one-line summary of it. The
 * constructor copies each argument into its settable property without validation. The properties
 * can be changed later.
 */
using System;

namespace Lanvilia.IR.Extension
{
    public class ExtensionBaseInfo
    {
        /// <summary>
        /// 扩展名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 作者
        /// </summary>
        public string Author { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// 脚本语言
        /// </summary>
        public string ScriptLang { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 版本号(v1.0.3)
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// 联系方式(qq session等)
        /// </summary>
        public string Contact { get; set; }
        /// <summary>
        /// 版权信息
        /// </summary>
        public string Copyright { get; set; }
        /// <summary>
        /// 许可声明
        /// </summary>
        public string License { get; set; }
        /// <summary>
        /// 扩展代码入口文件(main.py/program.cs/...)
        /// </summary>
        public string Entry { get; set; }
        /// <summary>
        /// 来源地址(xx.json/zip)
        /// </summary>
        public string Url { get; set; }

        public ExtensionBaseInfo(string name,string author,string type,string scriptLang,string description,string version,string contact="",string copyright="",string license="",string entry="",string url="")
        {
            Name = name;
            Author = author;
            Type = type;
            ScriptLang = scriptLang;
            Description = description;
            Version = version;
            Contact = contact;
            Copyright = copyright;
            License = license;
            Entry = entry;
            Url = url;
        }

        public override string ToString()
        {
            // Only six of the eleven fields appear. For example, Name "Demo", Version "v1.0.3",
            // Type "tool", ScriptLang "python", Author "Ann" and Description "x" give "Demo v1.0.3
            // (tool, python, Ann): x". A null field interpolates as empty text.
            return $"{Name} {Version} ({Type}, {ScriptLang}, {Author}): {Description}";
        }
    }
}
