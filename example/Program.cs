/*
 * Checks that exactly four arguments were given, then drives the library in a fixed order and
 * prints each result. It loads the gain and threshold files into static configuration and sets the
 * TCP port. It then round-trips the text through the encryption helper, derives file names and an
 * encoding, registers a dictionary of localized messages and finally shows an open and a save
 * dialog. Later steps read what earlier steps stored, so the order matters: the port is printed
 * only after it is set, and the message lookups work only after the provider is registered.
 */
using System;
using System.Text;
using PellaRa.LineGene.Commons.Model;

namespace PellaRa.LineGene.Example
{
    /// <summary>
    /// 示例程序: 扮演调用程序, 依次使用库的各部分并打印结果
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms common dialogs such as those opened by FileDlgHelper need a
        /// single-threaded apartment, so Main must keep this attribute.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // With any other count the usage goes to standard error and the exit code is 1, before
            // any file or port is touched.
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: Example.exe GAIN_FILE THRESHOLD_FILE TEXT PORT");
                return 1;
            }
            string gainFile = args[0];
            string text = args[2];

            // As ConfigTests shows, a missing file leaves the defaults in place, and an invalid
            // value is logged to standard error rather than thrown.
            GainSettingConfig.SetGainConfig(gainFile);
            Console.WriteLine("SerialNo={0} GainZoom={1} CrosstalkFlag={2} AddGainValuePer3Cycle={3}",
                GainSettingConfig.SerialNo, GainSettingConfig.GainZoom, GainSettingConfig.CrosstalkFlag, GainSettingConfig.AddGainValuePer3Cycle);
            Console.WriteLine("CrosstalkStartCycleGain={0} BaselineStartCycleGain={1} MaxGainNum={2} DefaultGain={3}",
                GainSettingConfig.CrosstalkStartCycleGain, GainSettingConfig.BaselineStartCycleGain, GainSettingConfig.MaxGainNum, AppConsts.DefaultGain);
            Console.WriteLine("PMTVoltageGain1-8={0} {1} {2} {3} {4} {5} {6} {7}",
                GainSettingConfig.PMTVoltageGain1, GainSettingConfig.PMTVoltageGain2, GainSettingConfig.PMTVoltageGain3, GainSettingConfig.PMTVoltageGain4,
                GainSettingConfig.PMTVoltageGain5, GainSettingConfig.PMTVoltageGain6, GainSettingConfig.PMTVoltageGain7, GainSettingConfig.PMTVoltageGain8);

            CalculateConfig.SetThreshold(args[1]);
            Console.WriteLine("MinThreshold={0} MaxThreshold={1} FlrStartEndDiff={2} PeakJudgeProb={3} Fitting_Param={4} Fitting_Param_Zhishan_CY5={5}",
                CalculateConfig.MinThreshold, CalculateConfig.MaxThreshold, CalculateConfig.FlrStartEndDiff, CalculateConfig.PeakJudgeProb,
                CalculateConfig.Fitting_Param, CalculateConfig.Fitting_Param_Zhishan_CY5);
            Console.WriteLine("IsZhishan={0} MaxTmCount={1} MinAbsTmHeight={2} IsUseSfittingCurve={3}",
                CalculateConfig.IsZhishan, CalculateConfig.MaxTmCount, CalculateConfig.MinAbsTmHeight, CalculateConfig.IsUseSfittingCurve);

            // Convert.ToInt32 throws FormatException for a port that is not a number, and nothing
            // catches it here, so the program stops.
            TcpPortConfig.Tcp_Port = Convert.ToInt32(args[3]);
            // ServiceListenPort returns the Tcp_Port just set, so this line must stay after the
            // assignment.
            Console.WriteLine("ServiceListenPort={0}", AppConsts.ServiceListenPort);

            EncryptionHelper encryption = new EncryptionHelper();
            string cipher = encryption.EncryptDES(text);
            Console.WriteLine("MD5={0}", encryption.Md5Encrypt(text));
            Console.WriteLine("DES={0} decrypted={1}", cipher, encryption.DecryptDES(cipher));
            Console.WriteLine("RandomString={0}", encryption.GetRandomString());

            Console.WriteLine("AsFileName={0}", FileHelper.AsFileName(text));
            // The gain file normally exists, so this yields a sibling name such as gain_1.txt; it
            // is reused as the save dialog's default name below.
            string newFile = FileHelper.GetNotExistsFilePath(gainFile);
            Console.WriteLine("NotExistsFilePath={0}", newFile);
            Console.WriteLine("Encoding={0}", EncodingHelper.GetEncoding("utf-16", Encoding.UTF8).WebName);

            // The keys follow the lookups below, and "DayOfWeek.Monday" is the key GetEnumText
            // builds for that enum value.
            I18nHelper.RegistryLocalizedMessageProvider(new DictionaryMessageProvider {
                { "Example.Text", "Text: {0}" }, { "Example.Port", "{0} listens on port {1}" },
                { "Example.Service", "The service" }, { "DayOfWeek.Monday", "Monday" } });
            Console.WriteLine("Lang={0}", I18nHelper.GetCurrentLangName());
            Console.WriteLine(I18nHelper.GetMessage("Example.Text", text));
            // ArgName looks up "Example.Service" to fill {0} and Arg fills {1} with the port, so a
            // port of 9100 prints "The service listens on port 9100"; WriteLine calls the
            // builder's ToString.
            Console.WriteLine(I18nHelper.Msg("Example.Port").ArgName("Example.Service").Arg(AppConsts.ServiceListenPort));
            Console.WriteLine(I18nHelper.GetEnumText(DayOfWeek.Monday));
            // No provider has this key, so it prints "#Example.Unknown#" rather than null.
            Console.WriteLine(I18nHelper.GetMessage("Example.Unknown"));

            Console.WriteLine("Opened={0}", FileDlgHelper.Open("Text|*.txt").GetFilename());
            Console.WriteLine("Saved={0}", FileDlgHelper.Save("Text|*.txt", s => s.DefaultFileName = newFile).GetFilename());
            return 0;
        }
    }
}
