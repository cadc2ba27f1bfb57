/*
 * Looks up localized text through a list of registered message providers and reports on the
 * current thread's culture. Providers registered later are searched first, and a lookup returns
 * the first non-null answer, falling back to the name wrapped in '#' when no provider has it. Msg
 * returns a builder that collects format arguments and only resolves and formats the message when
 * ToString is called. The providers in effect at that moment therefore decide the text.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace PellaRa.LineGene {
    /// <summary>
    /// I18nHelper 国际化帮助类
    /// </summary>
    public static class I18nHelper {
        /// <summary>
        /// 中文语言
        /// </summary>
        public static readonly string ZH = "zh";
        /// <summary>
        /// 英文语言
        /// </summary>
        public static readonly string EN = "en";
        /// <summary>
        /// 日文语言
        /// </summary>
        public static readonly string JA = "ja";

        /// <summary>
        /// Shared by all callers for the life of the process. Order matters because lookups stop at
        /// the first provider that answers.
        /// </summary>
        private static IList<ILocalizedMessageProvider> _messsageProviders = new List<ILocalizedMessageProvider>();

        /// <summary>
        /// 注册国际化提供者
        /// </summary>
        /// <param name="messsageProvider">国际化提供者</param>
        public static void RegistryLocalizedMessageProvider(ILocalizedMessageProvider messsageProvider) {
            // A provider already in the list, by Equals, is not added again and keeps its
            // position. A new one goes to the front and so overrides earlier ones for any name
            // they share.
            if (!_messsageProviders.Contains(messsageProvider)) {
                _messsageProviders.Insert(0, messsageProvider);
            }
        }

        /// <summary>
        /// 获取对应于指定名称的国际化消息
        /// </summary>
        /// <param name="name">要指定的国际化名称</param>
        /// <returns>返回指定的国际化消息</returns>
        public static string GetMessage(string name, params object[] args) {
            string message = GetMessageIfCannotFoundReturnNull(name);
            if (message != null) {
                // Formatting is applied only when arguments are given, so a message with literal
                // braces is returned untouched when called without arguments.
                if (args.Length > 0) {
                    return string.Format(message, args);
                }
                return message;
            }
            // A missing name, e.g. 'Title', comes back as '#Title#', so the missing name stays
            // visible in the returned text.
            return "#" + name + "#";
        }

        /// <summary>
        /// 获取指定名称的国际化消息构建器
        /// </summary>
        /// <param name="name">要获取的国际化消息</param>
        /// <returns>返回指定国际化的消息构建器</returns>
        public static ILocalizedMessageBuilder Msg(string name) {
            return new LocalizedMessageBuilder(name);
        }

        /// <summary>
        /// 获取是否是英文
        /// </summary>
        /// <returns>检查当前语言是否是英文</returns>
        public static bool IsEnglish() {
            return Thread.CurrentThread.CurrentCulture.Name.StartsWith(EN);
        }

        /// <summary>
        /// 获取是否是中文
        /// </summary>
        /// <returns>检查当前语言是否是中文</returns>
        public static bool IsChinese() {
            return Thread.CurrentThread.CurrentCulture.Name.StartsWith(ZH);
        }

        /// <summary>
        /// 获取是否是日文
        /// </summary>
        /// <returns>检查当前语言是否是日文</returns>
        public static bool IsJapanese() {
            return Thread.CurrentThread.CurrentCulture.Name.StartsWith(JA);
        }

        /// <summary>
        /// 获取当前语言名称,将会返回英文("en") 或者 中文("zh")或者日文("ja")
        /// </summary>
        /// <returns>返回当前语言名称</returns>
        public static string GetCurrentLangName() {
            string name = Thread.CurrentThread.CurrentCulture.Name;
            // Any culture gives its first two letters, e.g. 'zh-CN' gives 'zh' and 'de-DE' gives
            // 'de'. A name shorter than two characters, such as the invariant culture's empty
            // name, gives 'en'.
            return name.Length < 2 ? EN : name.Substring(0, 2);
        }

        /// <summary>
        /// 获取指定名称的国际化消息, 不存在则会返回 null
        /// </summary>
        /// <param name="name">要获取的国际化名称</param>
        /// <returns>没有找到会返回空</returns>
        public static string GetMessageIfCannotFoundReturnNull(string name) {
            string message = null;
            foreach (ILocalizedMessageProvider messageProvider in _messsageProviders) {
                message = messageProvider.GetMessage(name);
                if (message != null) {
                    return message;
                }
            }
            return message;
        }

        /// <summary>
        /// 获取枚举的文本
        /// </summary>
        /// <param name="value">要获取的枚举值</param>
        public static string GetEnumText(Enum value) {
            string typeName = value.GetType().Name;
            // The key is 'TypeName.FieldName', e.g. 'Mode.Fast'. A value with no matching name
            // gives a null field name and the key 'Mode.', which comes back as '#Mode.#' unless a
            // provider defines it.
            string fieldName = Enum.GetName(value.GetType(), value);
            return GetMessage(typeName + "." + fieldName);
        }

        /// <summary>
        /// LocalizedMessageBuilder 国际化构建器
        /// </summary>
        class LocalizedMessageBuilder : ILocalizedMessageBuilder {
            /// <summary>
            /// 国际化名称
            /// </summary>
            public readonly string Name;
            /// <summary>
            /// 国际化参数
            /// </summary>
            public readonly List<object> Args = new List<object>();

            /// <summary>
            /// 新建国际化构建器实例
            /// </summary>
            /// <param name="name">国际化名称</param>
            public LocalizedMessageBuilder(string name) {
                Name = name;
            }

            /// <summary>
            /// 设置国际化值参数
            /// </summary>
            /// <param name="argValue">国际化值</param>
            public ILocalizedMessageBuilder Arg(object argValue) {
                Args.Add(argValue);
                return this;
            }
            /// <summary>
            /// 设置国际化名称参数
            /// </summary>
            /// <param name="argName">国际化名称</param>
            public ILocalizedMessageBuilder ArgName(string argName) {
                // Unlike Arg, the name is localized at the time of the call, so an unknown name
                // adds '#name#' as the argument.
                Args.Add(I18nHelper.GetMessage(argName));
                return this;
            }

            /// <summary>
            /// 重写转换为字符串 格式化得到多国语言
            /// </summary>
            /// <returns>返回字符串</returns>
            public override string ToString() {
                // Arguments fill placeholders in the order Arg and ArgName were called. Unlike
                // GetMessage, string.Format always runs here, even with no arguments.
                return string.Format(I18nHelper.GetMessage(Name), Args.ToArray());
            }
        }
    }
}
