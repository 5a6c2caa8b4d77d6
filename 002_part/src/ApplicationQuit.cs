/*
 * Asks the player to confirm leaving the app through a native Android yes/no dialog, driven by a
 * static state machine in s_quitStatus. SystemInit must run first: it picks four labels out of a
 * tab-separated string and moves the state from -1 to 0. Create then adds this component to a new
 * GameObject and sets state 1. Each frame, Update opens the dialog and freezes the game, then
 * polls the Java-side result. On confirm it fades to black and quits; on cancel it restores the
 * game and destroys the object.
 */
using UnityEngine;

public class ApplicationQuit : MonoBehaviour {

    //-メッセージ用変数-----------------------
    static string s_title;
    static string s_message;
    static string s_yes;
    static string s_no;
    public static bool s_disable = false;
    //---------------------------------------

    //-フラグ用定義等-------------------------
    static int s_quitStatus = -1;
    //---------------------------------------

    //-言語ファイルの言語コードを元にラベル名を初期化する------
    public static void SystemInit(string quitmsg)
    {
        string[] tmpAry = quitmsg.Split('\t');
        // Each language takes four consecutive tab-separated fields (title, message, yes, no), so
        // language number 2 reads fields 8 to 11.
        int num = GetLangages.m_langagesNumber * 4;
        s_title = tmpAry[num];
        s_message = tmpAry[num + 1];
        s_yes = tmpAry[num + 2];
        s_no = tmpAry[num + 3];
        // Until this runs the state stays -1, and Create does nothing.
        s_quitStatus = 0;
    }
    //-----------------------------------------------------------

    //-終了ダイアログオープン-------------------
    public static void OpenQuitDialog()
    {
        using (AndroidJavaClass ajcDlg = new AndroidJavaClass("com.evvator.unityandroidaccessor.UnityAndroidDialog"))
        {
            ajcDlg.CallStatic("ShowDialog", new object[4] { s_title, s_message, s_yes, s_no });
        }
    }
    //--------------------------------------

    //-終了ダイアログの結果取得----------------------
    public static int GetQuitDialogResult()
    {
        int retval = 0;
        using (AndroidJavaClass ajcDlg = new AndroidJavaClass("com.evvator.unityandroidaccessor.UnityAndroidDialog"))
        {
            // Update treats 1 as yes and 2 as no; any other value, including 0, just keeps the
            // dialog state polling.
            retval = ajcDlg.GetStatic<int>("m_result");
        }
        return retval;
    }
    
    //強制的にアプリを終了するルーチン
    public static void ForceQuit()
    {
        // State 5 makes a live ApplicationQuit component keep calling Application.Quit on each
        // Update as well.
        s_quitStatus = 5;
        Application.Quit();
    }

    //-コンポーネント作成ルーチン-------------------
    public static void Create()
    {
        // Create only acts when idle and not disabled, so a second request while a dialog is
        // running is ignored.
        if (0 == s_quitStatus && false == s_disable)
        {
            (new GameObject()).AddComponent<ApplicationQuit>();
            s_quitStatus = 1;
        }
    }
    //----------------------------------------------

    void Update()
    {
        switch (s_quitStatus)
        {
            case 1:
                //-メッセージ表示要求------------
                if (0 == (Global.Flag & Global.e_FlagBit.eFlag_IGNORE_QUIT))
                {
                    Sound.SystemPause(true);
                    OpenQuitDialog();
                    Global.Flag |= Global.e_FlagBit.eFlag_IGNORE_INPUT;
                    // With timeScale 0, Update still runs every frame, so polling the dialog keeps
                    // working.
                    Time.timeScale = 0;
                    s_quitStatus++;
                }
                //--------------------------------
                break;
            case 2:
                //-ダイアログの終了を確認--------
                switch(GetQuitDialogResult())
                {
                    case 1:
                        s_quitStatus++;
                        break;
                    // Cancel undoes every pause step from state 1 and returns to 0, so Create can
                    // be called again.
                    case 2:
                        Global.Flag &= ~Global.e_FlagBit.eFlag_IGNORE_INPUT;
                        Time.timeScale = 1;
                        s_quitStatus = 0;
                        Destroy(gameObject);
                        Sound.SystemPause(false);
                        break;
                }
                //--------------------------------
                break;
            case 3:
                //-アプリケーション終了処理------
                Time.timeScale = 1;
                Fade.SetLayer(Fade.bgLayerNo);
                Fade.SetFadeOutBlack(30);
                s_quitStatus++;
                //--------------------------------
                break;
            case 4:
                if (Fade.IsEnd())
                {
                    s_quitStatus++;
                }
                break;
            case 5:
                // Runs every frame while the state stays 5.
                Application.Quit();
                break;
        }
    }
}
