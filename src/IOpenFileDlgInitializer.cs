using System.Windows.Forms;

namespace PellaRa.LineGene {
    /// <summary>
    /// IOpenFileDlgInitializer 打开文件对话框初始化接口
    /// </summary>
    public interface IOpenFileDlgInitializer {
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
        /// 获取或设置文件名
        /// </summary>
        string FileName { get; set; }
        /// <summary>
        /// 获取打开文件对话框
        /// </summary>
        OpenFileDialog FileDlg { get; }
    }
}
