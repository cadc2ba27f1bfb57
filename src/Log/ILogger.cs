namespace PellaRa.LineGene.Commons.Log
{
    /// <summary>
    /// ILogger 日志记录接口
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// 记录错误消息
        /// </summary>
        /// <param name="message">错误消息</param>
        void Error(string message);
    }
}
