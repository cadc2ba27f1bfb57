namespace PellaRa.LineGene {
    /// <summary>
    /// IGetSaveFilename 获取保存文件名接口
    /// </summary>
    public interface IGetSaveFilename {
        /// <summary>
        /// 获取文件名
        /// </summary>
        string GetFilename();
    }
}
