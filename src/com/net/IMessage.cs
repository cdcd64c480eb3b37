/*
 * Network callbacks: one receives incoming message data, the other a status string.
 */
namespace com.net
{
    public delegate void NetMsgCallback(com.net.interfaces.INetData receiveData);
    public delegate void NetStatusCallback(string status);
}
