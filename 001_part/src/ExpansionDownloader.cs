using System;
using System.Reflection;
using System.Collections;
using UnityEngine;

// 拡張ダウンロードオペレーションクラス
public class ExpansionOperation
{
    public bool _isFinished; // 操作が完了したか
    public bool _hasError;   // 操作中にエラーが出たかどうか
    public int _percent;   // 操作の進捗状況を出す（プログレスバーで使用する）
    public int _currentSize;   // 現在の操作容量（KB）
}

/// <summary>
/// 拡張ファイルダウンロードクラス
/// </summary>
public static class ExpansionDownloader
{
    // ステータス
    public const int INIT = 0x00;   // 初期状態
    public const int START = 0x01;   // ダウンロード開始
    public const int DOWNLOADING = 0x02;   // ダウンロード中
    public const int FETCHING = 0x03;   // 情報取得中
    public const int COMPLETE = 0x04;   // ダウンロード完了
    public const int ERROR = 0x05;   // エラー発生
    public const int CANCELED = 0x06;   // ダウンロードキャンセル

    /// <summary>
    /// Zero marks progress as unknown; MAX_PROGRESS is the value for a finished bar.
    /// </summary>
    public const int UNDEFINED_PROGRESS = 0;           // 不定
    public const int MAX_PROGRESS = 100;         // 最大進捗値

    static readonly string DOWNLOAD_CLASSNAME = "com.evvator.obbdownloadplugin.DownloadPlugin";  // 拡張ダウンロードプラグインクラス名
    static readonly string DOWNLOAD_FUNCNAME = "requestDownload";                         // 拡張ファイルダウンロード関数名
    static readonly string GET_FILEPATH_FUNCNAME = "getExpansionFilePath";                       // 拡張ファイルのパスを返す関数名
    static readonly string GET_FILESIZE_FUNCNAME = "getExpansionFileSize";                        // 拡張ファイルのサイズを返す関数名
    static readonly string DELETE_FILE_FUNCNAME = "deleteExpansionFile";                        // 拡張ファイルを削除する関数名

    static readonly string CHECK_SDCARD_CAPACITY_FUNCNAME = "checkSDCardCapacity";                   // SDカードの容量チェックをする関数名
    static readonly string CHECK_SDCARD_MOUNT_FUNCNAME = "checkSDCardMount";                      // SDカードのマウントチェックをする関数名

    static readonly string EXPANSION_DELIVERD_FUNCNAME = "expansionFilesDelivered";                 // 拡張ファイルがダウンロード済みかどうかチェックする関数名
    static readonly string IS_SERVICE_RUNNING_FUNCNAME = "isServiceRunning";                       // ダウンローダサービスが動いているかどうかチェックする関数名
    static readonly string REBOOT_FUNCNAME = "restartActivity";                        // アプリを再起動する関数名


    /// <summary>
    /// 拡張ファイルのダウンロードを実行する。
    /// </summary>
    /// <returns>拡張ダウンロードオペレーションクラス</returns>
    public static ExpansionOperation RequestDownload()
    {
        ExpansionOperation op = new ExpansionOperation();
        try
        {
            UnitySharedObject.GetSharedObject().StartCoroutine(RequestDownload(op));
        }
        catch (System.Exception exc)
        {
            // Only exceptions thrown while starting the coroutine land here; the coroutine itself
            // sets _hasError when the Java call fails.
            op._hasError = true;
        }
        // The coroutine sets _isFinished once the request is issued or has failed.
        return op;
    }

    private static IEnumerator RequestDownload(ExpansionOperation op)
    {
        // Cleared once the request is issued, so a failed Java call leaves it set.
        op._hasError = true;
        try
        {
            using (AndroidJavaClass plugin = new AndroidJavaClass(DOWNLOAD_CLASSNAME))
            {
                plugin.CallStatic(DOWNLOAD_FUNCNAME);
                op._hasError = false;
                op._percent = MAX_PROGRESS;

                // Yields one frame so the plugin class is disposed only after the download request has
                // been issued.
                yield return null;
            }
        }
        finally
        {
            // Set in finally so callers polling _isFinished are released even when the Java call throws.
            op._isFinished = true;
        }
    }

    /// <summary>
    /// 拡張ファイルのパスを返す関数
    /// </summary>
    /// <returns>拡張ファイルのパス</returns>
    public static string GetExpansionFilePath()
    {
        return ExecutePlugin<string>(GET_FILEPATH_FUNCNAME, null);
    }

    /// <summary>
    /// 拡張ファイルのサイズを返す関数
    /// </summary>
    /// <param name="id">識別ID</param>
    /// <returns>拡張ファイルのサイズ</returns>
    public static long GetExpansionFileSize(int id)
    {
        return ExecutePlugin<long>(GET_FILESIZE_FUNCNAME, id);
    }

    /// <summary>
    /// 拡張ファイルを削除する関数
    /// </summary>
    /// <returns>削除が成功したかどうか</returns>
    public static bool DeleteExpansionFile()
    {
        return ExecutePlugin<bool>(DELETE_FILE_FUNCNAME, null);
    }

    /// <summary>
    /// SDカードのマウントをチェックする関数
    /// </summary>
    /// <returns>SDカードがマウントされているかどうか</returns>
    public static bool CheckSDCardMount()
    {
        return ExecutePlugin<bool>(CHECK_SDCARD_MOUNT_FUNCNAME, null);
    }

    /// <summary>
    /// SDカードの容量をチェックする関数
    /// </summary>
    /// <param name="fileSize">容量チェックしないといけないファイルサイズ</param>
    /// <returns>容量が足りているかどうか</returns>
    public static bool CheckSDCardCapacity(int fileSize)
    {
        return ExecutePlugin<bool>(CHECK_SDCARD_CAPACITY_FUNCNAME, fileSize);
    }

    /// <summary>
    /// 拡張ファイルがダウンロード済みかどうかチェックする関数
    /// </summary>
    /// <returns>ダウンロード済みかどうか</returns>
    public static bool ExpansionFilesDelivered()
    {
        return ExecutePlugin<bool>(EXPANSION_DELIVERD_FUNCNAME, null);
    }

    /// <summary>
    /// ダウンローダサービスが動いているかどうかチェックする関数
    /// </summary>
    /// <returns>サービスが起動中かどうか</returns>
    public static bool IsServiceRunning()
    {
        return ExecutePlugin<bool>(IS_SERVICE_RUNNING_FUNCNAME, null);
    }

    /// <summary>
    /// アプリの再起動をする関数
    /// </summary>
    /// <returns>呼び出しが成功したかどうか</returns>
    public static bool Reboot()
    {
        return ExecutePlugin<bool>(REBOOT_FUNCNAME, null);
    }

    [Obfuscation(Exclude = true)]
    static T ExecutePlugin<T>(string methodName, object arg = null)
    {
        // Failed calls return default(T): null for the path, 0 for the size, false for the checks,
        // so a false result cannot be told apart from an error.
        T ret = default(T);

        try
        {
            using (AndroidJavaClass plugin = new AndroidJavaClass(DOWNLOAD_CLASSNAME))
            {
                // 引数があるかどうか
                if (arg == null) ret = plugin.CallStatic<T>(methodName);
                else ret = plugin.CallStatic<T>(methodName, arg);
            }
        }
        catch (System.Exception exc)
        {

        }
        return ret;
    }
}
