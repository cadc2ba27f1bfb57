using System.Collections.Generic;

namespace PellaRa.LineGene.Example {
    /// <summary>
    /// DictionaryMessageProvider 示例用的字典国际化提供者
    /// </summary>
    class DictionaryMessageProvider : Dictionary<string, string>, ILocalizedMessageProvider {
        /// <summary>
        /// 获取指定名称的国际化消息, 没有则返回 null
        /// </summary>
        /// <param name="name">国际化名称</param>
        public string GetMessage(string name) {
            string message;
            return TryGetValue(name, out message) ? message : null;
        }
    }
}
