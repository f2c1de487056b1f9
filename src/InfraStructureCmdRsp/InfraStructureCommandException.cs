/*
 * An exception carrying only its message: the constructor takes a source and code but stores
 * neither.
 */
namespace InfraStructureCmdRsp
{
    public class InfraStructureCommandException : System.Exception
    {
        public enum EXCEPTION_SOURCE
        {
            BASESTATION
        }

        public InfraStructureCommandException(string message, EXCEPTION_SOURCE source, int code)
            : base(message)
        {
        }
    }
}
