/*
 * Picks a Lang value from the device's default Java locale and tells whether a fixed package is
 * installed, so the portal can be opened through its URL scheme or, failing that, through its
 * store page. Init must run before m_langagesNumber is read. IsCanOpenScheme walks the
 * installed-applications list over JNI and reads each entry through GetPackageName.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public static class GetLangages
{
    // スキーム定義
    public const int INDEX = 1;            //ポータルの添付ファイルのインデックス

    /// <summary>
    /// スキーム定義郡
    /// </summary>
    public const string SCHEMA_TABLE = "com.lanritix.dqportal:";
    /// <summary>
    /// PlayストアのPackage.
    /// </summary>
    public const string PACKAGE_NAME = "com.lanritix.android_googleplay.dqportal_gp";
    /// <summary>
    /// Playストアを開くURL.
    /// </summary>
    public const string PLAY_STORE_URL = "https://play.google.com/store/apps/details?id=" + PACKAGE_NAME;
    /// <summary>
    /// 言語定義
    /// </summary>
    public enum Lang
    {
        JAPANESE,
        ENGLISH,
        KOREA,
        CHINESE_T,
        CHINESE_S,
    };

    /// <summary>
    /// Holds a Lang value cast to int. It stays 0 (JAPANESE) until Init runs, because a static int
    /// starts at zero.
    /// </summary>
    public static int m_langagesNumber;    // Lang of the device, set by Init

    public static void Init()
    {
        m_langagesNumber = getLangCode();
    }

    private static int getLangCode()
    {
        string lang = null;
        // Any locale not matched below keeps this value; no branch yields JAPANESE, so "ja_JP"
        // also gives ENGLISH.
        int retValue = (int)Lang.ENGLISH;
        {
            using (AndroidJavaClass localeClass = new AndroidJavaClass("java.util.Locale"))
            {
                if (localeClass != null)
                {
                    using (AndroidJavaObject locale = localeClass.CallStatic<AndroidJavaObject>("getDefault"))
                    {
                        if (locale != null)
                        {
                            // Locale.toString gives forms such as "zh_TW", "ko_KR" or a bare "zh".
                            lang = locale.Call<string>("toString");
                        }
                    }
                }
            }

            if (lang != null)
            {
                // Splitting "zh_HK" gives ["zh","HK"] and so CHINESE_T; "zh_CN" gives CHINESE_S.
                // All comparisons ignore case.
                string[] langs = lang.Split('_');
                if (string.Compare(langs[0], "ko", true) == 0)
                {
                    retValue = (int)Lang.KOREA;
                }
                else if (string.Compare(langs[0], "zh", true) == 0)
                {
                    // The length check covers a bare "zh" with no region part, which falls through
                    // to CHINESE_S.
                    if (langs.Length > 1 && (string.Compare(langs[1], "TW", true) == 0 || string.Compare(langs[1], "HK", true) == 0))
                    {
                        retValue = (int)Lang.CHINESE_T;
                    }
                    else
                    {
                        retValue = (int)Lang.CHINESE_S;
                    }
                }
            }
        }
        return retValue;
    }

    private static string GetPackageName(UnityEngine.AndroidJavaObject info, int index)
    {
        // Stays empty when the lookup throws, and the caller skips empty names.
        string result = string.Empty;
        AndroidJNI.AttachCurrentThread();
        // Paired with PopLocalFrame in finally, so the local references made for this one entry
        // are freed on every call, even inside a long loop.
        AndroidJNI.PushLocalFrame(0);
        try
        {
            using (UnityEngine.AndroidJavaObject appInfo = info.Call<UnityEngine.AndroidJavaObject>("get", index))
            {
                result = appInfo.Get<string>("packageName");
            }
        }
        catch (Exception)
        {
        }
        finally
        {
            AndroidJNI.PopLocalFrame(IntPtr.Zero);
        }
        return result;
    }

    /// <summary>
    /// スキーマを開く
    /// </summary>
    /// <returns>成功か否か</returns>
    public static bool IsCanOpenScheme()
    {
        bool isCanOpen = false;

        AndroidJNI.AttachCurrentThread();
        AndroidJNI.PushLocalFrame(0);

        try
        {
            using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    using (AndroidJavaObject manager = currentActivity.Call<AndroidJavaObject>("getPackageManager"))
                    {
                        // Flags 0 asks for the plain application list; each entry's packageName
                        // field is read by GetPackageName.
                        using (AndroidJavaObject packageInfoList = manager.Call<AndroidJavaObject>("getInstalledApplications", 0))
                        {
                            int size = packageInfoList.Call<int>("size");
                            // Stops at the first entry whose name equals PACKAGE_NAME.
                            for (int i = 0; i < size; i++)
                            {
                                string pkgName = GetPackageName(packageInfoList, i);
                                if (pkgName != null && pkgName != string.Empty)
                                {
                                    if (PACKAGE_NAME.Equals(pkgName))
                                    {
                                        isCanOpen = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        finally
        {
            AndroidJNI.PopLocalFrame(IntPtr.Zero);
        }

        // False if the package is absent or if any JNI step threw, since the catch swallows the
        // error.
        return isCanOpen;
    }

    /// <summary>
    /// ポータルサイトを開く
    /// </summary>
    public static void OpenPortalSite()
    {
        // マーケットに飛ばさず起動できるアプリがなかったらスキームを利用しない形に修正したため、
        // 恐らくここに到達する可能性は無いが一応アプリURL入りのAPKを入れないと動かない仕様は変わっていないのでチェックしておく
        Application.OpenURL ( IsCanOpenScheme() ? SCHEMA_TABLE : PLAY_STORE_URL );
    }
}
