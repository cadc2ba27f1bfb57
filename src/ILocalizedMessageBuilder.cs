namespace PellaRa.LineGene {
    /// <summary>
    /// ILocalizedMessageBuilder 国际化消息构建器接口, ToString 返回消息
    /// </summary>
    public interface ILocalizedMessageBuilder {
        /// <summary>
        /// 设置国际化值参数
        /// </summary>
        /// <param name="argValue">国际化值</param>
        ILocalizedMessageBuilder Arg(object argValue);
        /// <summary>
        /// 设置国际化名称参数
        /// </summary>
        /// <param name="argName">国际化名称</param>
        ILocalizedMessageBuilder ArgName(string argName);
    }
}
