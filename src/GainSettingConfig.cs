/*
 * Holds the instrument's gain settings as static properties, and SetGainConfig loads them from a
 * key=value text file. SetGainConfig resets everything through SetDefaultGain and overrides the
 * keys the file names. Then, in a finally block, it checks the step settings against each other
 * and falls back to defaults for any group that breaks a rule. AppConsts.DefaultGain reads
 * MaxGainNum and caps it at 7, so once SetGainConfig has run, the floor check on MaxGainNum makes
 * that value 7. Before the first call every number is zero and SerialNo is null.
 */
using PellaRa.LineGene.Commons.Log;
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace PellaRa.LineGene
{
    public static class GainSettingConfig
    {
        /// <summary>
        /// 设备序列号
        /// </summary>
        public static string SerialNo
        {
            get { return _serialNo; }
            set { _serialNo = value; }
        }
        /// <summary>
        /// Stays null unless a file line sets it. SetDefaultGain does not touch it, so a value from
        /// an earlier load survives a later load whose file lacks the key.
        /// </summary>
        private static string _serialNo = null;

        /// <summary>
        /// 增益系数
        /// </summary>
        public static double GainZoom
        {
            get { return _gainZoom; }
            set { _gainZoom = value; }
        }
        private static double _gainZoom;

        /// <summary>
        /// 是否开启串扰 1开启 0不开启
        /// </summary>
        public static int CrosstalkFlag
        {
            get { return _crosstalkFlag; }
            set { _crosstalkFlag = value; }
        }
        private static int _crosstalkFlag;

        /// <summary>
        /// 每3个循环增加的增益值
        /// </summary>
        public static int AddGainValuePer3Cycle
        {
            get { return _addGainValuePer3Cycle; }
            set { _addGainValuePer3Cycle = value; }
        }
        private static int _addGainValuePer3Cycle;

        /// <summary>
        /// 串扰开始循环增益值
        /// </summary>
        public static int CrosstalkStartCycleGain
        {
            get { return _crosstalkStartCycleGain; }
            set { _crosstalkStartCycleGain = value; }
        }
        private static int _crosstalkStartCycleGain;

        /// <summary>
        /// 基线开始循环增益值
        /// </summary>
        public static int BaselineStartCycleGain
        {
            get { return _baselineStartCycleGain; }
            set { _baselineStartCycleGain = value; }
        }
        private static int _baselineStartCycleGain;

        /// <summary>
        /// 最大增益的数量
        /// </summary>
        public static int MaxGainNum
        {
            get { return _maxGainNum; }
            set { _maxGainNum = value; }
        }
        private static int _maxGainNum;

        /// <summary>
        /// 实时串扰PMT增益
        /// </summary>
        public static int PMTVoltageGain1
        {
            get { return _PMTVoltageGain1; }
            set { _PMTVoltageGain1 = value; }
        }
        private static int _PMTVoltageGain1;

        /// <summary>
        /// PMTVoltageGain2 to PMTVoltageGain8 follow the same pattern as PMTVoltageGain1, each read
        /// from its own file key and defaulting to 7.
        /// </summary>
        public static int PMTVoltageGain2
        {
            get { return _PMTVoltageGain2; }
            set { _PMTVoltageGain2 = value; }
        }
        private static int _PMTVoltageGain2;

        public static int PMTVoltageGain3
        {
            get { return _PMTVoltageGain3; }
            set { _PMTVoltageGain3 = value; }
        }
        private static int _PMTVoltageGain3;

        public static int PMTVoltageGain4
        {
            get { return _PMTVoltageGain4; }
            set { _PMTVoltageGain4 = value; }
        }
        private static int _PMTVoltageGain4;

        public static int PMTVoltageGain5
        {
            get { return _PMTVoltageGain5; }
            set { _PMTVoltageGain5 = value; }
        }
        private static int _PMTVoltageGain5;

        public static int PMTVoltageGain6
        {
            get { return _PMTVoltageGain6; }
            set { _PMTVoltageGain6 = value; }
        }
        private static int _PMTVoltageGain6;

        public static int PMTVoltageGain7
        {
            get { return _PMTVoltageGain7; }
            set { _PMTVoltageGain7 = value; }
        }
        private static int _PMTVoltageGain7;

        public static int PMTVoltageGain8
        {
            get { return _PMTVoltageGain8; }
            set { _PMTVoltageGain8 = value; }
        }
        private static int _PMTVoltageGain8;

        /// <summary>
        /// Used by SetGainConfig to report parse failures and each rule that forced a reset.
        /// </summary>
        private static ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Public, so callers can restore defaults without a file; SetGainConfig also calls it
        /// first on every load.
        /// </summary>
        public static void SetDefaultGain()
        {
            //增益系数
            GainZoom = 1.21;
            //是否开启串扰 1开启 0不开启
            CrosstalkFlag = 0;

            //上升pcr的步骤，每个pcr每三个循环增加的增益值
            AddGainValuePer3Cycle = 2;
            //串扰开始循环增益值
            CrosstalkStartCycleGain = 46;
            //基线开始循环增益值
            BaselineStartCycleGain = 30;
            //最大增益的数量
            MaxGainNum = 35;

            //实时串扰PMT增益
            PMTVoltageGain1 = 7;
            PMTVoltageGain2 = 7;
            PMTVoltageGain3 = 7;
            PMTVoltageGain4 = 7;
            PMTVoltageGain5 = 7;
            PMTVoltageGain6 = 7;
            PMTVoltageGain7 = 7;
            PMTVoltageGain8 = 7;
        }

        public static void SetGainConfig(string path)
        {
            try
            {
                // Resetting inside the try means a missing file simply leaves every default in
                // place.
                SetDefaultGain();
                if (File.Exists(path))
                {
                    var lines = File.ReadAllLines(path, Encoding.UTF8);
                    foreach (var line in lines)
                    {
                        // Lines need a key before '='. Keys are trimmed and matched
                        // case-sensitively, unknown keys are ignored, and a repeated key takes its
                        // last value.
                        int index = line.IndexOf('=');
                        if (index > 0)
                        {
                            string key = line.Substring(0, index).Trim();
                            string value = line.Substring(index + 1).Trim();

                            if (key == "GainZoom")
                            {
                                // GainZoom is parsed with the invariant culture, while the integer
                                // keys below use the current culture. Any unparsable value throws,
                                // which stops the loop with earlier lines applied and later ones
                                // at defaults.
                                GainZoom = (value != null ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 1.21);
                            }
                            else if (key == "CrosstalkFlag")
                            {
                                CrosstalkFlag = (value != null ? Convert.ToInt32(value) : 1);
                            }
                            else if (key == "AddGainValuePer3Cycle")
                            {
                                // Only 1 or 2 is kept and anything else becomes 2, so the step
                                // used as a divisor in the checks below is never zero; a
                                // non-numeric value still throws.
                                AddGainValuePer3Cycle = 
                                    (value != null && (Convert.ToInt32(value) == 1 || Convert.ToInt32(value) == 2) ? Convert.ToInt32(value) : 2);
                            }
                            else if (key == "CrosstalkStartCycleGain")
                            {
                                CrosstalkStartCycleGain = (value != null ? Convert.ToInt32(value) : 46);
                            }
                            else if (key == "BaselineStartCycleGain")
                            {
                                BaselineStartCycleGain = (value != null ? Convert.ToInt32(value) : 30);
                            }
                            else if (key == "MaxGainNum")
                            {
                                MaxGainNum = (value != null ? Convert.ToInt32(value) : 35);
                            }
                            else if (key == "SerialNo")
                            {
                                // The text after '=' is stored as is, so 'SerialNo=' gives an
                                // empty string.
                                SerialNo = value;
                            }
                            else if (key == "PMTVoltageGain1")
                            {
                                PMTVoltageGain1 = (value != null ? Convert.ToInt32(value) : 7);
                            }
                            else if (key == "PMTVoltageGain2")
                            {
                                PMTVoltageGain2 = (value != null ? Convert.ToInt32(value) : 7);
                            }
                            else if (key == "PMTVoltageGain3")
                            {
                                PMTVoltageGain3 = (value != null ? Convert.ToInt32(value) : 7);
                            }
                            else if (key == "PMTVoltageGain4")
                            {
                                PMTVoltageGain4 = (value != null ? Convert.ToInt32(value) : 7);
                            }
                            else if (key == "PMTVoltageGain5")
                            {
                                PMTVoltageGain5 = (value != null ? Convert.ToInt32(value) : 7);
                            }
                            else if (key == "PMTVoltageGain6")
                            {
                                PMTVoltageGain6 = (value != null ? Convert.ToInt32(value) : 7);
                            }
                            else if (key == "PMTVoltageGain7")
                            {
                                PMTVoltageGain7 = (value != null ? Convert.ToInt32(value) : 7);
                            }
                            else if (key == "PMTVoltageGain8")
                            {
                                PMTVoltageGain8 = (value != null ? Convert.ToInt32(value) : 7);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed; the finally checks still run on the
                // partly loaded values.
                logger.Error(ex.Message);
            }
            finally
            {
                // The checks run in this order and each sees the values left by the ones before
                // it. A MaxGainNum of 7 passes here.
                if (MaxGainNum < 7)
                {
                    MaxGainNum = 35;
                    logger.Error("MaxGainNum must be greater than 7");
                }
                // The crosstalk start gain may equal the baseline start gain but not fall below
                // it; otherwise both go back to 46 and 30.
                if ((CrosstalkStartCycleGain - BaselineStartCycleGain) < 0)
                {
                    CrosstalkStartCycleGain = 46;
                    BaselineStartCycleGain = 30;
                    logger.Error("CrosstalkStartCycleGain must be greater than BaselineStartCycleGain");
                }
                // The gap between the two start gains must be a whole number of steps. For
                // example, 46 - 30 = 16 works with a step of 1 or 2, while 45 - 30 = 15 with step
                // 2 resets the start gains and the step.
                if (((CrosstalkStartCycleGain - BaselineStartCycleGain) % AddGainValuePer3Cycle) != 0)
                {
                    CrosstalkStartCycleGain = 46;
                    BaselineStartCycleGain = 30;
                    AddGainValuePer3Cycle = 2;
                    logger.Error("CrosstalkStartCycleGain divided by BaselineStartCycleGain must be even");
                }
                // The highest gain reached is the baseline start plus (MaxGainNum - 1) steps and
                // must not exceed 100. Defaults give 30 + 34 * 2 = 98, while MaxGainNum = 40 gives
                // 30 + 39 * 2 = 108 and resets all four settings.
                if ((BaselineStartCycleGain + (MaxGainNum - 1) * AddGainValuePer3Cycle) > 100)
                {
                    CrosstalkStartCycleGain = 46;
                    BaselineStartCycleGain = 30;
                    AddGainValuePer3Cycle = 2;
                    MaxGainNum = 35;
                    logger.Error("MaxGainNum multiply AddGainValuePer3Cycle add BaselineStartCycleGain less than 100");
                }
            }
        }
    }
}
