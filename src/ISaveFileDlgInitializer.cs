using System.Windows.Forms;

namespace PellaRa.LineGene {
    /// <summary>
    /// ISaveFileDlgInitializer 保存文件对话框初始化接口
    /// </summary>
    public interface ISaveFileDlgInitializer {
        /// <summary>
        /// 获取或设置过滤器
        /// </summary>
        string Filer { get; set; }
        /// <summary>
        /// 获取或设置过滤器索引
        /// </summary>
        int FilterIndex { get; set; }
        /// <summary>
        /// 获取或设置是否检查文件是否存在
        /// </summary>
        bool CheckFileExists { get; set; }
        /// <summary>
        /// 获取或设置初始目录
        /// </summary>
        string InitialDirectory { get; set; }
        /// <summary>
        /// 获取或设置默认文件名
        /// </summary>
        string DefaultFileName { get; set; }
        /// <summary>
        /// 获取或设置是否覆盖提醒
        /// </summary>
        bool OverwritePrompt { get; set; }
        /// <summary>
        /// 获取保存文件对话框
        /// </summary>
        SaveFileDialog FileDlg { get; }
    }
}
