/*
 * Holds process-wide analysis settings for thresholds, curve fitting and melt-curve peak detection
 * as static properties, and SetThreshold fills them from a key=value text file. SetThreshold first
 * resets every setting to the defaults in SetDefaultThreshold and then overrides only the keys the
 * file names, so a missing file or missing key leaves the default in place. Callers are expected
 * to run SetThreshold before reading the properties; until then they hold the type defaults, zero
 * and false. The properties are plain static storage with no range checks of their own. The only
 * cross-field rule, MinThreshold not above MaxThreshold, is enforced at the end of SetThreshold.
 */
using PellaRa.LineGene.Commons.Log;
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace PellaRa.LineGene
{
    public static class CalculateConfig
    {
        /// <summary>
        /// Shared logger for this class; SetThreshold writes parse failures and the threshold-order
        /// reset to it.
        /// </summary>
        private static ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 最大阈值
        /// </summary>
        public static double MaxThreshold
        {
            get { return _maxThreshold; }
            set { _maxThreshold = value; }
        }
        private static double _maxThreshold;

        /// <summary>
        /// CY5 checkout拟合所需系数 
        /// </summary>
        public static double Fitting_Param_Zhishan_CY5
        {
            get { return _Fitting_Param_Zhishan_CY5; }
            set { _Fitting_Param_Zhishan_CY5 = value; }
        }
        private static double _Fitting_Param_Zhishan_CY5;

        /// <summary>
        /// checkout拟合所需系数 
        /// </summary>
        public static double Fitting_Param
        {
            get { return _Fitting_Param; }
            set { _Fitting_Param = value; }
        }
        private static double _Fitting_Param;

        /// <summary>
        /// 是否直线 checkout拟合所需系数 
        /// </summary>
        public static bool IsZhishan
        {
            get { return _IsZhishan; }
            set { _IsZhishan = value; }
        }
        private static bool _IsZhishan;

        /// <summary>
        /// 最小阈值
        /// </summary>
        public static double MinThreshold
        {
            get { return _minThreshold; }
            set { _minThreshold = value; }
        }
        private static double _minThreshold;

        /// <summary>
        /// 溶解曲线最大TmCount数量
        /// </summary>
        public static int MaxTmCount
        {
            get { return _MaxTmCount; }
            set { _MaxTmCount = value; }
        }
        private static int _MaxTmCount;

        /// <summary>
        /// 溶解曲线最小绝对阈值
        /// </summary>
        public static double MinAbsTmHeight
        {
            get { return _MinAbsTmHeight; }
            set { _MinAbsTmHeight = value; }
        }
        private static double _MinAbsTmHeight;

        /// <summary>
        /// 溶解曲线峰值判定概率值
        /// </summary>
        public static double PeakJudgeProb
        {
            get { return _peakjudgeprob; }
            set { _peakjudgeprob = value; }
        }
        private static double _peakjudgeprob;

        /// <summary>
        /// ct值算法中使用，任意循环，最大值与最小值相差
        /// </summary>
        public static double FlrStartEndDiff
        {
            get { return _flrstartenddiff; }
            set { _flrstartenddiff = value; }
        }
        private static double _flrstartenddiff;

        /// <summary>
        /// 是否使用sfitting
        /// </summary>
        public static bool IsUseSfittingCurve {
            get { return _IsUseSfittingCurve; }
            set { _IsUseSfittingCurve = value; }
        }
        private static bool _IsUseSfittingCurve;

        /// <summary>
        /// 默认阈值
        /// </summary>
        private static void SetDefaultThreshold()
        {
            // These defaults are the baseline that SetThreshold starts from on every call, so a
            // second call with a shorter file does not keep values from the first.
            MaxThreshold = 200;
            MinThreshold = 100;
            FlrStartEndDiff = 300;
            Fitting_Param = 0.76;
            Fitting_Param_Zhishan_CY5 = 0.76;
            IsZhishan = false;
            MaxTmCount = 3;
            MinAbsTmHeight = 50;
            IsUseSfittingCurve = false;
            PeakJudgeProb = 0.06;
        }

        /// <summary>
        /// 设置阈值
        /// </summary>
        /// <param name="path"></param>
        public static void SetThreshold(string path)
        {
            try
            {
                // Resetting here, inside the try, means every call starts from defaults even when
                // the file is missing or later fails to parse.
                SetDefaultThreshold();
                if (File.Exists(path))
                {
                    var lines = File.ReadAllLines(path, Encoding.UTF8);
                    foreach (var line in lines)
                    {
                        // Only lines with '=' after at least one character are read; a line with
                        // no '=' or starting with '=' is skipped. Keys are matched
                        // case-sensitively after trimming, so 'Min_Threshold' is ignored, and if a
                        // key appears twice the later line wins.
                        int index = line.IndexOf('=');
                        if (index > 0)
                        {
                            string key = line.Substring(0, index).Trim();
                            string value = line.Substring(index + 1).Trim();
                            if (key == "min_threshold")
                            {
                                // Doubles are parsed with the invariant culture, so '0.5' is read
                                // the same under any system locale. A non-numeric value throws and
                                // ends the loop, which leaves lines already read applied and later
                                // lines at their defaults.
                                MinThreshold = (value != null ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 100);
                            }
                            else if (key == "max_threshold")
                            {
                                MaxThreshold = (value != null ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 200);
                            }
                            else if (key == "flr_start_end_diff")
                            {
                                FlrStartEndDiff = (value != null ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 300);
                            }
                            else if (key == "peak_judge_prob")
                            {
                                PeakJudgeProb = (value != null ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 0.06);
                            }
                            else if (key == "fitting_param")
                            {
                                Fitting_Param = (value != null ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 0.76);
                            }
                            else if (key == "fitting_param_zhishancy5")
                            {
                                Fitting_Param_Zhishan_CY5 = (value != null ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 0.76);
                            }
                            else if (key == "iszhishan")
                            {
                                // Convert.ToBoolean accepts only 'True' or 'False' in any letter
                                // case; '1' or 'yes' throws and stops the remaining lines.
                                IsZhishan = (value != null ? Convert.ToBoolean(value) : false);
                            }
                            else if (key == "MaxTmCount")
                            {
                                // Unlike the double keys, this integer is parsed with the current
                                // culture.
                                MaxTmCount = (value != null ? Convert.ToInt32(value) : 3);
                            }
                            else if (key == "MinAbsTmHeight")
                            {
                                MinAbsTmHeight = (value != null ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 50);
                            }
                            else if (key == "IsUseSfittingCurve")
                            {
                                IsUseSfittingCurve = (value != null ? Convert.ToBoolean(value) : false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; the exception is swallowed so the caller continues
                // with whatever values were set before the failure.
                logger.Error(ex.Message);
            }
            finally
            {
                // Runs whether or not parsing failed. Equal thresholds are allowed. If the minimum
                // is above the maximum both are reset together, e.g. min_threshold=250 with
                // max_threshold=200 becomes 100 and 200, discarding both file values.
                if (MinThreshold > MaxThreshold)
                {
                    MinThreshold = 100;
                    MaxThreshold = 200;
                    logger.Error("MinThreshold must be less than MaxThreshold");
                }
            }
        }
    }
}
