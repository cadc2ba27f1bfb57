/*
 * Tests the static configuration loaders GainSettingConfig and CalculateConfig and the port link
 * between TcpPortConfig and AppConsts. Each test instance writes key=value files into its own
 * temporary directory and sends standard error to a StringWriter. The constructor installs that
 * writer, and Dispose restores the old writer and deletes the directory. Logged errors are checked
 * with the regex "ERROR .*ClassName .*message". Test parallelism is turned off because the
 * configuration values and Console.Error are process-wide.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using PellaRa.LineGene;
using PellaRa.LineGene.Commons.Model;
using Xunit;

// 配置类与标准错误输出都是静态的, 测试依次运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Commons.Tests
{
    public class ConfigTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets a fresh directory named by
        /// a new Guid.
        /// </summary>
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        private readonly StringWriter _stderr = new StringWriter();
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the real error
        /// writer before it is replaced.
        /// </summary>
        private readonly TextWriter _oldStderr = Console.Error;

        public ConfigTests()
        {
            Console.SetError(_stderr);
        }

        public void Dispose()
        {
            Console.SetError(_oldStderr);
            // A recursive delete, because each test leaves behind the files that Write created.
            Directory.Delete(_dir, true);
        }

        private string Write(params string[] lines)
        {
            // Each call gets a unique file name, so a test can write several files without
            // overwriting one it read earlier.
            string path = Path.Combine(_dir, Guid.NewGuid() + ".txt");
            File.WriteAllLines(path, lines);
            return path;
        }

        // 在小数点为逗号的文化下读取配置
        private static void InGermanCulture(Action action)
        {
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so reading "1.5" correctly here shows
            // the loaders parse numbers independently of the culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                action();
            }
            finally
            {
                // This restores the culture in finally, so a failing action cannot leak de-DE into
                // the tests that run after it.
                Thread.CurrentThread.CurrentCulture = old;
            }
        }

        [Fact]
        public void SetGainConfigReadsEveryKey()
        {
            // "SerialNo = SN-01" has spaces around the equals sign and still yields "SN-01", so
            // keys and values are trimmed.
            GainSettingConfig.SetGainConfig(Write("SerialNo = SN-01", "GainZoom=1.5", "CrosstalkFlag=1", "AddGainValuePer3Cycle=1",
                "CrosstalkStartCycleGain=40", "BaselineStartCycleGain=30", "MaxGainNum=20",
                "PMTVoltageGain1=11", "PMTVoltageGain2=12", "PMTVoltageGain3=13", "PMTVoltageGain4=14",
                "PMTVoltageGain5=15", "PMTVoltageGain6=16", "PMTVoltageGain7=17", "PMTVoltageGain8=18"));
            Assert.Equal("SN-01", GainSettingConfig.SerialNo);
            Assert.Equal(1.5, GainSettingConfig.GainZoom);
            Assert.Equal(new[] { 1, 1, 40, 30, 20 }, new[] { GainSettingConfig.CrosstalkFlag, GainSettingConfig.AddGainValuePer3Cycle,
                GainSettingConfig.CrosstalkStartCycleGain, GainSettingConfig.BaselineStartCycleGain, GainSettingConfig.MaxGainNum });
            Assert.Equal(new[] { 11, 12, 13, 14, 15, 16, 17, 18 }, new[] { GainSettingConfig.PMTVoltageGain1, GainSettingConfig.PMTVoltageGain2,
                GainSettingConfig.PMTVoltageGain3, GainSettingConfig.PMTVoltageGain4, GainSettingConfig.PMTVoltageGain5,
                GainSettingConfig.PMTVoltageGain6, GainSettingConfig.PMTVoltageGain7, GainSettingConfig.PMTVoltageGain8 });
            // DefaultGain is 7 while MaxGainNum is 20, and setting MaxGainNum to 5 makes it 5, so
            // DefaultGain is computed from the current MaxGainNum on each read.
            Assert.Equal(7, AppConsts.DefaultGain);
            GainSettingConfig.MaxGainNum = 5;
            Assert.Equal(5, AppConsts.DefaultGain);
            InGermanCulture(() => GainSettingConfig.SetGainConfig(Write("GainZoom=1.5")));
            Assert.Equal(1.5, GainSettingConfig.GainZoom);
            // A fully valid file must log nothing at all.
            Assert.Equal("", _stderr.ToString());
        }

        [Fact]
        public void SetGainConfigOfMissingFileGivesDefaults()
        {
            // A missing file is not an error. It gives GainZoom 1.21, CrosstalkFlag 0,
            // AddGainValuePer3Cycle 2, CrosstalkStartCycleGain 46, BaselineStartCycleGain 30,
            // MaxGainNum 35 and PMT gains of 7.
            GainSettingConfig.SetGainConfig(Path.Combine(_dir, "none.txt"));
            Assert.Equal(1.21, GainSettingConfig.GainZoom);
            Assert.Equal(new[] { 0, 2, 46, 30, 35, 7, 7 }, new[] { GainSettingConfig.CrosstalkFlag, GainSettingConfig.AddGainValuePer3Cycle,
                GainSettingConfig.CrosstalkStartCycleGain, GainSettingConfig.BaselineStartCycleGain, GainSettingConfig.MaxGainNum,
                GainSettingConfig.PMTVoltageGain1, GainSettingConfig.PMTVoltageGain8 });
            Assert.Equal("", _stderr.ToString());
        }

        /// <summary>
        /// Each row gives the file lines joined by '|', the expected crosstalk, baseline, add and
        /// max values, and an error fragment, or null when nothing may be logged. Invalid values
        /// fall back to their defaults. For example, MaxGainNum=3 becomes 35 while the valid
        /// crosstalk 40 is kept. A crosstalk of 20 below the baseline of 30, or an odd 35, becomes
        /// 46. In the fourth row all three values are reset. AddGainValuePer3Cycle=3 silently
        /// becomes 2.
        /// </summary>
        [Theory]
        [InlineData("MaxGainNum=3|CrosstalkStartCycleGain=40|AddGainValuePer3Cycle=1", 40, 30, 1, 35, "MaxGainNum must be greater than 7")]
        [InlineData("CrosstalkStartCycleGain=20|AddGainValuePer3Cycle=1|MaxGainNum=10", 46, 30, 1, 10, "must be greater than BaselineStartCycleGain")]
        [InlineData("CrosstalkStartCycleGain=35|MaxGainNum=10", 46, 30, 2, 10, "must be even")]
        [InlineData("BaselineStartCycleGain=40|CrosstalkStartCycleGain=50|MaxGainNum=32", 46, 30, 2, 35, "add BaselineStartCycleGain less than 100")]
        [InlineData("AddGainValuePer3Cycle=3|CrosstalkStartCycleGain=40|MaxGainNum=10", 40, 30, 2, 10, null)]
        public void SetGainConfigCorrectsValues(string lines, int crosstalk, int baseline, int add, int maxGainNum, string error)
        {
            GainSettingConfig.SetGainConfig(Write(lines.Split('|')));
            Assert.Equal(new[] { crosstalk, baseline, add, maxGainNum }, new[] { GainSettingConfig.CrosstalkStartCycleGain,
                GainSettingConfig.BaselineStartCycleGain, GainSettingConfig.AddGainValuePer3Cycle, GainSettingConfig.MaxGainNum });
            if (error == null)
            {
                Assert.Equal("", _stderr.ToString());
            }
            else
            {
                // The fragment is inserted into the regex unescaped, so it must not contain regex
                // metacharacters.
                Assert.Matches("ERROR .*GainSettingConfig .*" + error, _stderr.ToString());
            }
        }

        [Fact]
        public void SetGainConfigLogsValueThatIsNoNumber()
        {
            // "GainZoom=abc" keeps the default 1.21, and the CrosstalkFlag read before it is kept.
            // The later MaxGainNum=20 is not applied, since the value stays 35.
            GainSettingConfig.SetGainConfig(Write("CrosstalkFlag=1", "GainZoom=abc", "MaxGainNum=20"));
            Assert.Equal(1, GainSettingConfig.CrosstalkFlag);
            Assert.Equal(1.21, GainSettingConfig.GainZoom);
            Assert.Equal(35, GainSettingConfig.MaxGainNum);
            Assert.Matches("ERROR .*GainSettingConfig .*" + Record.Exception(() => Convert.ToDouble("abc")).Message, _stderr.ToString());
        }

        [Fact]
        public void SetThresholdReadsEveryKey()
        {
            // Threshold keys are lowercase snake_case names, and the booleans parse from both
            // "true" and "True".
            CalculateConfig.SetThreshold(Write("min_threshold=50", "max_threshold=500", "flr_start_end_diff=250", "peak_judge_prob=0.1",
                "fitting_param=0.8", "fitting_param_zhishancy5=0.9", "iszhishan=true", "MaxTmCount=4", "MinAbsTmHeight=60", "IsUseSfittingCurve=True"));
            Assert.Equal(new[] { 50, 500, 250, 0.1, 0.8, 0.9, 60 }, new[] { CalculateConfig.MinThreshold, CalculateConfig.MaxThreshold,
                CalculateConfig.FlrStartEndDiff, CalculateConfig.PeakJudgeProb, CalculateConfig.Fitting_Param,
                CalculateConfig.Fitting_Param_Zhishan_CY5, CalculateConfig.MinAbsTmHeight });
            Assert.Equal(4, CalculateConfig.MaxTmCount);
            Assert.True(CalculateConfig.IsZhishan);
            Assert.True(CalculateConfig.IsUseSfittingCurve);
            InGermanCulture(() => CalculateConfig.SetThreshold(Write("peak_judge_prob=0.1")));
            Assert.Equal(0.1, CalculateConfig.PeakJudgeProb);
        }

        [Fact]
        public void SetThresholdOfMissingFileGivesDefaults()
        {
            CalculateConfig.SetThreshold(Path.Combine(_dir, "none.txt"));
            // The defaults a missing file leaves: thresholds 100/200, FlrStartEndDiff 300,
            // PeakJudgeProb 0.06, both fitting parameters 0.76, MinAbsTmHeight 50, MaxTmCount 3
            // and both flags false.
            Assert.Equal(new[] { 100, 200, 300, 0.06, 0.76, 0.76, 50 }, new[] { CalculateConfig.MinThreshold, CalculateConfig.MaxThreshold,
                CalculateConfig.FlrStartEndDiff, CalculateConfig.PeakJudgeProb, CalculateConfig.Fitting_Param,
                CalculateConfig.Fitting_Param_Zhishan_CY5, CalculateConfig.MinAbsTmHeight });
            Assert.Equal(3, CalculateConfig.MaxTmCount);
            Assert.False(CalculateConfig.IsZhishan || CalculateConfig.IsUseSfittingCurve);
        }

        [Fact]
        public void SetThresholdResetsMinimumAboveMaximum()
        {
            // A minimum of 300 above a maximum of 250 resets both to their defaults of 100 and 200
            // and logs an error, rather than keeping either value.
            CalculateConfig.SetThreshold(Write("min_threshold=300", "max_threshold=250"));
            Assert.Equal(100, CalculateConfig.MinThreshold);
            Assert.Equal(200, CalculateConfig.MaxThreshold);
            Assert.Matches("ERROR .*CalculateConfig .*MinThreshold must be less than MaxThreshold", _stderr.ToString());
        }

        [Fact]
        public void ServiceListenPortIsTcpPort()
        {
            TcpPortConfig.Tcp_Port = 9100;
            // ServiceListenPort reads back exactly the value assigned to Tcp_Port.
            Assert.Equal(9100, AppConsts.ServiceListenPort);
        }
    }
}
