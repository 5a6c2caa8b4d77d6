/*
 * Startup component. If the data path does not end in ".obb", it runs the expansion-file download
 * flow and stops there. Otherwise it loads the quit-dialog labels and plays the logos, letting
 * Escape open the quit dialog. It then picks 30 fps fixed timing when /proc/cpuinfo lacks NEON,
 * waits for native code, loads the native file list, sets device bits from the GPU name and loads
 * the next scene. Quiting is a smaller copy of ApplicationQuit's dialog state machine.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class Boot : MonoBehaviour {
    public Texture[]	m_logoTexture;
	public Shader		m_logoShader;

    public TextAsset    m_obbMenuParts;
    public Font[]       m_obbFont;
    public Material[]   m_obbMat;
    public TextAsset    m_obbmsg;
    public TextAsset    m_quitmsg;

    const       float	c_fadeTime = 1.0f;
    const       float	c_waitTime = 3.0f;
    const       float	c_skipBias = 10.0f;

    public static bool s_useFixedUpdate = false;

    const float c_fixedDeltaTime = (1.0f/30.0f);
    const float c_maximumDeltaTime = (1.0f/3.0f);

    int                 m_quiting = 0;

    /// <summary>
    /// Returns true while a quit sequence is active, so Start stops advancing the logo. Escape
    /// gives 1; the next call opens the dialog and freezes time (2); a yes answer gives 3, and a no
    /// answer resets to 0.
    /// </summary>
    bool Quiting()
    {
        switch (m_quiting)
        {
            case 0:
                if( Input.GetKeyDown( KeyCode.Escape ) )
                {
                    m_quiting++;
                }
                break;
            case 1:
                ApplicationQuit.OpenQuitDialog();
                Time.timeScale = 0;
                m_quiting++;
                break;
            case 2:
                //-ダイアログの終了を確認--------
                switch(ApplicationQuit.GetQuitDialogResult())
                {
                    case 1:
                        m_quiting++;
                        break;
                    case 2:
                        Time.timeScale = 1;
                        m_quiting = 0;
                        break;
                }
                //--------------------------------
                break;
            case 3:
                // Called on every pumped frame while the state stays 3.
                ApplicationQuit.ForceQuit();
                break;
        }
        return (0 < m_quiting);
    }


    public static bool IsNotNeonSupport()
    {
        bool retval = false;

        try
        {
            string procCpuInfo = File.ReadAllText("/proc/cpuinfo");
            if( null != procCpuInfo && string.Empty != procCpuInfo )
            {
                procCpuInfo = procCpuInfo.ToLower();
			
                string[] lines = procCpuInfo.Split('\n');
                foreach( string str in lines )
                {
                    // The text was lowercased, so "Features" matches; the first such line decides.
                    // If there is no such line, or the read throws, the result is false.
                    if( str.StartsWith("features") )
                    {
                        retval = (-1 == str.IndexOf("neon"));
                        break;              
                    }
                }
            }
        }
        catch(System.Exception)
        {
            retval = false;
        }

        return retval;
    }

	bool Touch(ref bool pressed)
	{
        bool status = 0 < Input.touchCount;
		// Rising edge: true only when a touch is present now and was absent on the previous call.
		bool down=(pressed^status)&status;
		pressed = status;
		return down;
	}

    IEnumerator Logo()
    {
        GameObject obj=GameObject.CreatePrimitive(PrimitiveType.Quad);
		Material   mat=new Material(m_logoShader);
        // Ortho size is half the height, so the visible width is 2 × 225/aspect × aspect = 450,
        // matching the quad's 450-unit width.
        camera.orthographicSize = 225.0f/camera.aspect;
		obj.renderer.enabled   = false;
        obj.transform.parent   = transform;
        obj.transform.localPosition = new Vector3(0,0,150.0f);
        obj.transform.localScale    = new Vector3(450.0f,150.0f,1.0f);
        obj.transform.localRotation = Quaternion.identity;
		obj.renderer.material	    = mat;
        yield return 0;

        foreach (Texture texture in m_logoTexture )
        {
		    bool Press=false;
		    bool bSkip=false;
		    mat.mainTexture = texture;
		    mat.color = new Color(1,1,1,0);
		    yield return 0;
		    obj.renderer.enabled=true;
            // Starting as pressed means a touch already held when the logo appears must be
            // released and pressed again to count.
            Press=true;

		    {//-ロゴのフェードイン-
			    float t=0.0f;
			    while( t < c_fadeTime )
			    {
                    // A tap during fade-in lets the fade finish, then skips the hold; the fade-out
                    // always runs and ignores touches.
                    if (Touch(ref Press))
                    {
					    bSkip = true;
                    }
				    mat.color = new Color(1,1,1, t/c_fadeTime);
				    yield return 0;
				    t+=Time.deltaTime;
			    }
		    }
		    mat.color = Color.white;

		    if(!bSkip)
            {//-ロゴ表示-
			    float t=0.0f;
			    while( t < c_waitTime )
			    {
				    if (Touch(ref Press))
                    {
					    break;
                    }
				    yield return 0;
				    t+=Time.deltaTime;
			    }
		    }

		    {//-ロゴのフェードアウト-
			    float t=0.0f;
			    while( t < c_fadeTime )
			    {
				    mat.color = new Color(1,1,1, 1.0f-t/c_fadeTime);
				    yield return 0;
				    t+=Time.deltaTime;
			    }
		    }
		    obj.renderer.enabled=false;
        }

        Destroy(mat);
        Destroy(obj);
    }

    IEnumerator Start()
    {
        string gpuName = SystemInfo.graphicsDeviceName.ToUpper();
        Screen.fullScreen = true;

        GetLangages.Init();


        // Compares only the last four characters of the data path.
        if (Application.dataPath.Substring(Application.dataPath.Length-4, 4).CompareTo(".obb") != 0)
        {
            camera.orthographicSize = 225.0f/camera.aspect;
            ObbDownloadRes.SystemInit(m_obbMenuParts.bytes, m_obbFont, m_obbMat, m_obbmsg.text);

            // The download coroutine is pumped by hand, one step per frame.
            for (IEnumerator i = ObbDownloadRes.DLFlow(); i.MoveNext(); )
            {
                yield return 0;
            }
            yield break;
        }

        ApplicationQuit.SystemInit(m_quitmsg.text);

        // Logo is stepped by hand so that Quiting runs after each step and holds the logo while a
        // quit sequence is active.
        for (IEnumerator i = Logo(); i.MoveNext(); )
        {
            while (Quiting())
            {
                yield return 0;
            }
            yield return 0;
        }

        //-ロゴオフ----


        s_useFixedUpdate = IsNotNeonSupport();

        // When NEON is missing, the game runs at 30 fps with a 1/30 s fixed step and a 1/3 s cap
        // on the frame delta.
        if (s_useFixedUpdate)
        {
            NativeCall.SetNoNeonMode();
            Application.targetFrameRate = 30;
            Time.fixedDeltaTime = c_fixedDeltaTime;
            Time.maximumDeltaTime = c_maximumDeltaTime;
        }

        // Polls once per frame until the native side reports it has loaded.
        while (0 == NativeCall.IsLoadNativeCode())
        {
            yield return 0;
        }

        //ネイティブ側のファイルリストを初期化
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.evvator.unityandroidaccessor.OverrideUnityPlayerNativeActivity"))
        {
            ajc.CallStatic("loadFilelistFromAssets");
        }



        // Because of the else-if, at most one of the two bits is set, and the first match wins.
        if (gpuName.Contains("POWERVR") || gpuName.Contains("SGX") || gpuName.Contains("VIVANTE"))
        {
            NativeCall.s_deviceInfo |= 1;
        
        }else if (gpuName.Contains("ADRENO") && gpuName.Contains("320"))
        {
            NativeCall.s_deviceInfo |= 16;
        }

        Application.LoadLevel("dq5sp");
    }
}
