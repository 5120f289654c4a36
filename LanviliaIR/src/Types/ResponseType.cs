/*
 * Generic reply wrapper: a status plus a param object that carries a typed Result.
 */
namespace Lanvilia.IR.Types
{
    public class ResponseType<T>
    {
        public StatusCode StatusCode { get; set; }
        public ResponseParam<T> Param { get; set; }
    }

    public class ResponseParam<T>
    {
        public T Result { get; set; }
    }
}
