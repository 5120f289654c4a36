namespace Lanvilia.IR
{
    /// <summary>
    /// RPC request bodies. The controller reads one argument as {"data": value}, two arguments as
    /// {"data1": ..., "data2": ...}, and a call without arguments as {}. The lower-case property
    /// names are the JSON keys.
    /// </summary>
    public class Request { }

    public class Request<T>
    {
        public T data { get; set; }

        public Request(T data)
        {
            this.data = data;
        }
    }

    public class RpcParams<T1, T2>
    {
        public T1 data1 { get; set; }
        public T2 data2 { get; set; }

        public RpcParams(T1 data1, T2 data2)
        {
            this.data1 = data1;
            this.data2 = data2;
        }
    }

    /// <summary>
    /// Alarm service (port 5607) body: {"cmd": ..., "param": ...}, the POST form of its ?cmd= query.
    /// </summary>
    public class Request<T1, T2>
    {
        public T1 cmd { get; set; }
        public T2 param { get; set; }

        public Request(T1 cmd, T2 param)
        {
            this.cmd = cmd;
            this.param = param;
        }
    }

    public class Req_GetAllActiveAlarms<T>
    {
        public T language { get; set; }

        public Req_GetAllActiveAlarms(T language)
        {
            this.language = language;
        }
    }

    public class Req_ResetAlarms<T>
    {
        public T cmd { get; set; }

        public Req_ResetAlarms(T cmd)
        {
            this.cmd = cmd;
        }
    }
}
