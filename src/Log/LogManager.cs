using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace PellaRa.LineGene.Commons.Log
{
    /// <summary>
    /// LogManager 日志管理类
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// 获取以调用类命名的日志记录器
        /// </summary>
        /// <returns>返回日志记录器</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ILogger GetCurrentClassLogger()
        {
            return new ConsoleLogger(new StackFrame(1).GetMethod().DeclaringType.FullName);
        }

        /// <summary>
        /// ConsoleLogger 写到标准错误输出的日志记录器
        /// </summary>
        class ConsoleLogger : ILogger
        {
            /// <summary>
            /// 日志记录器名称
            /// </summary>
            private readonly string _name;

            /// <summary>
            /// 新建日志记录器实例
            /// </summary>
            /// <param name="name">日志记录器名称</param>
            public ConsoleLogger(string name)
            {
                _name = name;
            }

            /// <summary>
            /// 记录错误消息
            /// </summary>
            /// <param name="message">错误消息</param>
            public void Error(string message)
            {
                Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} ERROR {1} {2}", DateTime.Now, _name, message);
            }
        }
    }
}
