/*
 * Network message: a command number and its payload as a memory stream.
 */
using System.IO;

namespace com.net.interfaces
{
    public interface INetData
    {
        uint GetCMD();

        MemoryStream GetMemoryStream();
    }
}
