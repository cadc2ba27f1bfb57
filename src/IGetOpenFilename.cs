namespace PellaRa.LineGene {
    /// <summary>
    /// IGetOpenFilename 获取打开文件名接口
    /// </summary>
    public interface IGetOpenFilename {
        /// <summary>
        /// 获取文件名
        /// </summary>
        string GetFilename();
        /// <summary>
        /// 获取多个文件名
        /// </summary>
        string[] GetFilenames();
    }
}
