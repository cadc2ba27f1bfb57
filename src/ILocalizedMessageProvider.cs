namespace PellaRa.LineGene {
    /// <summary>
    /// ILocalizedMessageProvider 国际化消息提供者接口
    /// </summary>
    public interface ILocalizedMessageProvider {
        /// <summary>
        /// 获取指定名称的国际化消息, 没有则返回 null
        /// </summary>
        /// <param name="name">国际化名称</param>
        string GetMessage(string name);
    }
}
