using PellaRa.LineGene.Commons.Model;

namespace PellaRa.LineGene
{
    /// <summary>
    /// AppConsts 全局常量类
    /// </summary>
    public static class AppConsts
    {
        /// <summary>
        /// TCP 服务监听端口
        /// </summary>
        public static int ServiceListenPort
        {
            // Not cached: every read returns the current TcpPortConfig.Tcp_Port value.
            get { return TcpPortConfig.Tcp_Port; }
        }

        /// <summary>
        /// 3 次循环对应的增益数值
        /// </summary>
        public static byte DefaultGain
        {
            get
            {
                // The gain is capped at 7. SetGainConfig forces MaxGainNum to at least 7, so once
                // it has run this returns 7. Before any config load MaxGainNum is still 0, and
                // this returns 0.
                if (GainSettingConfig.MaxGainNum >= 7)
                {
                    return 7;
                }
                // The byte cast is lossless here only for 0..6. A negative MaxGainNum would wrap,
                // but SetGainConfig's floor check rules that out once it has run.
                return (byte)GainSettingConfig.MaxGainNum;
            }
        }

        /// <summary>
        /// 仪器型号
        /// </summary>
        public static int InstrumentVersion { get; set; }

        /// <summary>
        /// 每个孔位最小的采样点个数
        /// </summary>
        public static readonly int MinSamplingPointCount = 6;

        /// <summary>
        /// FLR 的通道数量
        /// </summary>
        public static readonly byte ChannelCount = 8;

        /// <summary>
        /// 采样时一个通道采集到的原始 FLR 的个数
        /// </summary>
        public static readonly byte RawFlrCount = 11;

        /// <summary>
        /// 室温
        /// </summary>
        public static readonly int RoomTemp = 25;

        /// <summary>
        /// 被动参比染料默认是 ROX
        /// </summary>
        public static readonly string DefaultPassiveReferenceDyeName = "ROX";

        /// <summary>
        /// 允许的 Target 名称
        /// </summary>
        public static readonly string GOI = "GOI";

        /// <summary>
        /// 允许的 Reference 名称
        /// </summary>
        public static readonly string HKG = "HKG";

        /// <summary>
        /// 一次 run 实验允许的最大循环次数
        /// </summary>
        public static readonly byte MaxCycleCount = 255;

        /// <summary>
        /// 是否安卓
        /// </summary>
        public static readonly bool IsUseAndroid = true;

        /// <summary>
        /// 扫描步距: -1 表示每次扫描使用构造函数之前配置的扫描步距, 而 -2 表示每次扫描使用上一次的扫描步距
        /// </summary>
        public const int USE_FIRST_SCAN_STEP = -1;
        /// <summary>
        /// 扫描步距: -1 表示每次扫描使用构造函数之前配置的扫描步距, 而 -2 表示每次扫描使用上一次的扫描步距
        /// </summary>
        public const int USE_LAST_SCAN_STEP = -2;

        /// <summary>
        /// 基线算法取点起始和结束循环
        /// </summary>
        public struct Baseline
        {
            /// <summary>
            /// 基线起始循环
            /// </summary>
            public static readonly byte StartCycle = 3;
            /// <summary>
            /// 基线结束循环
            /// </summary>
            public static readonly byte EndCycle = 15;
        }
    }
}
