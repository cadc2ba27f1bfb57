namespace PellaRa.LineGene.Commons.Model
{
    /// <summary>
    /// TcpPortConfig TCP 端口配置类
    /// </summary>
    public static class TcpPortConfig
    {
        /// <summary>
        /// TCP 服务端口, 由调用程序设置
        /// </summary>
        public static int Tcp_Port
        {
            get { return _tcp_Port; }
            set { _tcp_Port = value; }
        }
        private static int _tcp_Port;
    }
}
