/*
 * Wraps WinForms save and open file dialogs behind small helper objects built by FileDlgHelper. A
 * factory method creates the helper with default dialog options, passes it to an optional
 * initializer callback for settings such as initial directory or default name, and returns it so
 * the caller can ask for file names. The first GetFilename or GetFilenames call shows the dialog,
 * caches the answer, then disposes the dialog and drops the reference. All dialog settings must
 * therefore be made before that call, and later calls return the cached result without showing
 * anything. Cancelling caches an empty result rather than null.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace PellaRa.LineGene {
    /// <summary>
    /// SaveFileDlgHelper 保存文件对话框帮助类
    /// </summary>
    internal class SaveFileDlgHelper : ISaveFileDlgInitializer, IGetSaveFilename {
        /// <summary>
        /// 保存文件对变量
        /// </summary>
        SaveFileDialog _saveFileDialog;

        /// <summary>
        /// Null means the dialog has not been shown yet; after it is shown this holds the chosen
        /// path, or an empty string on cancel.
        /// </summary>
        string _fileName;

        /// <summary>
        /// 构造函数
        /// </summary>
        public SaveFileDlgHelper(string filter) {
            _saveFileDialog = new SaveFileDialog();
            _saveFileDialog.Filter = filter;
            _saveFileDialog.CheckPathExists = true;
            _saveFileDialog.AddExtension = true;
            _saveFileDialog.FilterIndex = 1;
            _saveFileDialog.RestoreDirectory = true;
            _saveFileDialog.OverwritePrompt = true;
            if (!string.IsNullOrEmpty(filter)) {
                // The default extension comes from the last '|' segment of the filter when it
                // starts with '*.', e.g. 'Text|*.txt|Data|*.dat' gives 'dat'; otherwise none is
                // set.
                int index = filter.LastIndexOf('|');
                if (index > 0) {
                    string tmp = filter.Substring(index + 1);
                    if (tmp.StartsWith("*.")) {
                        _saveFileDialog.DefaultExt = tmp.Substring(2);
                    }
                }
            }
        }

        /// <summary>
        /// 获取文件名
        /// </summary>
        public string GetFilename() {
            if (_fileName == null) {
                if (_saveFileDialog.ShowDialog() == DialogResult.OK) {
                    _fileName = _saveFileDialog.FileName;
                } else {
                    _fileName = string.Empty;
                }
                // After disposal the field is null, so any property below would throw if used
                // after this point.
                _saveFileDialog.Dispose();
                _saveFileDialog = null;
            }
            return _fileName;
        }

        /// <summary>
        /// 获取或设置过滤器
        /// </summary>
        public string Filer {
            get { return _saveFileDialog.Filter; }
            set { _saveFileDialog.Filter = value; }
        }

        /// <summary>
        /// 获取或设置过滤器索引
        /// </summary>
        public int FilterIndex {
            get { return _saveFileDialog.FilterIndex; }
            set { _saveFileDialog.FilterIndex = value; }
        }

        /// <summary>
        /// 获取或设置是否检查文件是否存在
        /// </summary>
        public bool CheckFileExists {
            get { return _saveFileDialog.CheckFileExists; }
            set { _saveFileDialog.CheckFileExists = value; }
        }

        /// <summary>
        /// 获取或设置初始目录
        /// </summary>
        public string InitialDirectory {
            get { return _saveFileDialog.InitialDirectory; }
            set { _saveFileDialog.InitialDirectory = value; }
        }

        /// <summary>
        /// 获取或设置默认文件名
        /// </summary>
        public string DefaultFileName {
            get { return _saveFileDialog.FileName; }
            set {
                // Null or empty is passed straight through. Otherwise a full path is split so the
                // dialog gets only the name and starts in its folder, e.g. 'C:\runs\a.txt' sets
                // FileName 'a.txt' and InitialDirectory 'C:\runs'.
                if (string.IsNullOrEmpty(value)) {
                    _saveFileDialog.FileName = value;
                    return;
                }
                _saveFileDialog.FileName = Path.GetFileName(value);
                string initialDirectory = Path.GetDirectoryName(value);
                if (!string.IsNullOrEmpty(initialDirectory)) {
                    _saveFileDialog.InitialDirectory = initialDirectory;
                }
            }
        }

        /// <summary>
        /// 获取或设置是否覆盖提醒
        /// </summary>
        public bool OverwritePrompt {
            get { return _saveFileDialog.OverwritePrompt; }
            set { _saveFileDialog.OverwritePrompt = value; }
        }

        /// <summary>
        /// 获取保存文件对话框
        /// </summary>
        public SaveFileDialog FileDlg {
            get { return _saveFileDialog; }
        }

    }

    /// <summary>
    /// OpenFileDlgHelper 打开文件对话框帮助类
    /// </summary>
    internal class OpenFileDlgHelper : IOpenFileDlgInitializer, IGetOpenFilename {

        /// <summary>
        /// 打开文件对话框变量
        /// </summary>
        OpenFileDialog _openFileDialog;

        /// <summary>
        /// Cache shared by GetFilename and GetFilenames: whichever runs first decides Multiselect
        /// and shows the dialog, and the other then reads the same array.
        /// </summary>
        string[] _fileNames;

        /// <summary>
        /// 构造函数
        /// </summary>
        public OpenFileDlgHelper(string filter) {
            _openFileDialog = new OpenFileDialog();
            _openFileDialog.Filter = filter;
            _openFileDialog.CheckPathExists = true;
            _openFileDialog.CheckFileExists = true;
            _openFileDialog.AddExtension = true;
            _openFileDialog.FilterIndex = 1;
            _openFileDialog.RestoreDirectory = true;
        }
        /// <summary>
        /// 获取文件名
        /// </summary>
        public string GetFilename() {
            if (_fileNames == null) {
                _openFileDialog.Multiselect = false;
                if (_openFileDialog.ShowDialog() == DialogResult.OK) {
                    _fileNames = new string[] { _openFileDialog.FileName };
                } else {
                    _fileNames = new string[0];
                }
                _openFileDialog.Dispose();
                _openFileDialog = null;
            }
            // If GetFilenames ran first with several picks, this returns only the first one; an
            // empty array from a cancel becomes an empty string.
            if (_fileNames.Length == 0) {
                return string.Empty;
            }
            return _fileNames[0];
        }
        /// <summary>
        /// 获取文件名
        /// </summary>
        public string[] GetFilenames() {
            if (_fileNames == null) {
                _openFileDialog.Multiselect = true;
                if (_openFileDialog.ShowDialog() == DialogResult.OK) {
                    _fileNames = _openFileDialog.FileNames;
                } else {
                    _fileNames = new string[0];
                }
                _openFileDialog.Dispose();
                _openFileDialog = null;
            }
            return _fileNames;
        }

        /// <summary>
        /// 获取或设置过滤器索引
        /// </summary>
        public int FilterIndex {
            get { return _openFileDialog.FilterIndex; }
            set { _openFileDialog.FilterIndex = value; }
        }
        /// <summary>
        /// 获取或设置是否检查文件是否存在
        /// </summary>
        public bool CheckFileExists {
            get { return _openFileDialog.CheckFileExists; }
            set { _openFileDialog.CheckFileExists = value; }
        }
        /// <summary>
        /// 获取或设置初始目录
        /// </summary>
        public string InitialDirectory {
            get { return _openFileDialog.InitialDirectory; }
            set { _openFileDialog.InitialDirectory = value; }
        }

        /// <summary>
        /// 获取打开文件对话框
        /// </summary>
        public OpenFileDialog FileDlg {
            get { return _openFileDialog; }
        }

        /// <summary>
        /// 获取或设置文件名
        /// </summary>
        public string FileName {
            get { return _openFileDialog.FileName; }
            set {
                // Only null is passed through as is; a bare name with no folder leaves
                // InitialDirectory unchanged.
                if (value == null) {
                    _openFileDialog.FileName = null;
                    return;
                }
                _openFileDialog.FileName = Path.GetFileName(value);
                string initDir = Path.GetDirectoryName(value);
                if (!string.IsNullOrEmpty(initDir)) {
                    _openFileDialog.InitialDirectory = initDir;
                }
            }
        }
    }

    /// <summary>
    /// Entry points: the one-argument overloads pass a null initializer, which is skipped.
    /// </summary>
    public static class FileDlgHelper {
        public static IGetSaveFilename Save(string filter) {
            return Save(filter, null);
        }
        public static IGetSaveFilename Save(string filter, Action<ISaveFileDlgInitializer> initAction) {
            // The callback sees the helper through its initializer interface and runs before the
            // dialog is shown, which is the only time its settings take effect.
            SaveFileDlgHelper saveFileDlgHelper = new SaveFileDlgHelper(filter);
            if (initAction != null) {
                initAction(saveFileDlgHelper);
            }
            return saveFileDlgHelper;
        }

        public static IGetOpenFilename Open(string filter) {
            return Open(filter, null);
        }
        public static IGetOpenFilename Open(string filter, Action<IOpenFileDlgInitializer> initAction) {
            OpenFileDlgHelper openFileDlgHelper = new OpenFileDlgHelper(filter);
            if (initAction != null) {
                initAction(openFileDlgHelper);
            }
            return openFileDlgHelper;
        }
    }
}
