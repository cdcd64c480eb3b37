namespace com.net.interfaces
{
    /// <summary>
    /// Abstraction of the client socket. Update is expected to be called every frame so the socket
    /// is polled.
    /// </summary>
    public interface ISocket
    {
		/// <summary>
		/// ip
		/// </summary>
		/// <value>The ip.</value>
		string ip { get; set;}
		/// <summary>
		/// 端口
		/// </summary>
		/// <value>The port.</value>
		int port { get; set;}
		/// <summary>
		/// 连接socket
		/// </summary>
		/// <param name="ip">Ip.</param>
		/// <param name="port">Port.</param>
		void connect(string ip, int port);
		/// <summary>
		/// 重试连接
		/// </summary>
		void retryConnect();
		/// <summary>
		/// 发送socket
		/// </summary>
		/// <param name="msdata">Msdata.</param>
		void send(System.IO.MemoryStream msdata);
		/// <summary>
		/// 设置尝试重连的个数
		/// </summary>
		/// <param name="num">Number.</param>
		void setTryableNum(int num);
		/// <summary>
		/// Gets the tryable number.
		/// </summary>
		/// <returns>The tryable number.</returns>
		int getTryableNum();
		/// <summary>
		/// 网络监听器
		/// </summary>
		/// <param name="listener">Listener.</param>
		void statusListener(NetStatusCallback listener);
		/// <summary>
		/// 通讯信息监听器
		/// </summary>
		/// <param name="callback">Callback.</param>
		void msgListenner(NetMsgCallback callback);
		/// <summary>
		/// Gets a value indicating whether this <see cref="com.net.interfaces.ISocket"/> is connected.
		/// </summary>
		/// <value><c>true</c> if connected; otherwise, <c>false</c>.</value>
		bool connected();
		/// <summary>
		/// 关闭连接
		/// </summary>
		void close();
		/// <summary>
		/// 轮询刷新
		/// </summary>
		void Update();
        /// <summary>
        /// 取系统最后接收数据
        /// </summary>
        /// <returns></returns>
        float GetLastReceiveDataTime();

        /// <summary>
        /// Clears the last-receive timestamp. Any timeout check based on GetLastReceiveDataTime
        /// starts again from this point.
        /// </summary>
        void ResetLastReceiveDataTime();

    }
}
