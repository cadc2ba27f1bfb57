using System;

namespace PellaRa.LineGene {
    /// <summary>
    /// CustomEventArgs 自定义事件参数类
    /// </summary>
    public class CustomEventArgs<T> : EventArgs {
        /// <summary>
        /// 单个事件参数
        /// </summary>
        public readonly T Arg;

        /// <summary>
        /// 新建实例
        /// </summary>
        /// <param name="arg">单个事件参数</param>
        public CustomEventArgs(T arg) {
            // Arg is readonly, so every handler sees the value fixed at construction.
            Arg = arg;
        }
    }
}
