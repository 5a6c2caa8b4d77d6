using System;
using System.Collections;
using UnityEngine;

// Operation Androidプラグイン版
internal class AndroidGALBELIA : UnityGALBELIA
{
		static readonly string  	GALBELIA_ANDROID_ACTIVITY 		= "com.evvator.a.a";		// java版
		static readonly string		GALBELIA_SHAREDOBJ_JAVA     	= "com.evvator.a.b";		// java版

		// druid転送画面
		const int GALBELIA_DRUID_CHECKNE         		= 0;
		const int GALBELIA_DRUID_GETINFO         		= 1;
		const int GALBELIA_DRUID_GETDISTCODE     		= 2;
		const int GALBELIA_DRUID_VERIFYCODE      		= 3;

		// 呼び出し関数
		const int fucLaunchUnityPlayer       		= 0;
		const int fucGetInfo                 		= 1;
		const int fucGetDistCode             		= 2;
		const int fucVerifySerialCode        		= 3;

		static bool launchGALBELIA 						= true;

		AndroidJavaClass					_jsqmkActivityClazz;

		public AndroidGALBELIA()
		{
			if(launchGALBELIA)
			{
				try
				{
					_jsqmkActivityClazz = new AndroidJavaClass(GALBELIA_ANDROID_ACTIVITY);
					// Runs once per process, because launchGALBELIA is static and cleared after the
					// first construction, even if the call threw.
					_jsqmkActivityClazz.CallStatic(strGALBELIAConst(fucLaunchUnityPlayer));
				}
				catch(System.Exception exc)
				{
					Debug.LogError(exc.Message);
				}
				launchGALBELIA = false;
			}
		}

		~AndroidGALBELIA()
		{
			if (_jsqmkActivityClazz != null) _jsqmkActivityClazz.Dispose();
		}

    public override GALBELIAOperation GetInfoOperation(int id)
		{
			GALBELIAOperation saOperation = new GALBELIAOperation();
			// The coroutine needs a live UnitySharedObject host; if it is destroyed, the operation
			// never finishes.
			UnitySharedObject.GetSharedObject().StartCoroutine(ProgressFunction(saOperation, GALBELIA_DRUID_GETINFO, id));

			return saOperation;
		}

		/// <summary>
		/// DIST取得でプログレスバーつきのprogressダイアログを出力する。
		/// </summary>
		/// <param name="uniqueCode">ユニークコード</param>
		/// <returns>操作I/F</returns>
        public override GALBELIAOperation GetDistCodeOperation(string uniqueCode)
		{
			GALBELIAOperation saOperation = new GALBELIAOperation();

			UnitySharedObject.GetSharedObject().StartCoroutine(ProgressFunction(saOperation,
			                                                                 GALBELIA_DRUID_GETDISTCODE,
			                                                                 uniqueCode));

			return saOperation;
		}
 
		/// <summary>
		/// プレゼント処理で検証処理を行う
		/// </summary>
		/// <param name="uniqueCode">ユニークコード</param>
		/// <param name="serialcode">シリアリアルコード</param>
		/// <returns>操作I/F</returns>
        public override GALBELIAOperation VerifyCodeOperation(string uniqueCode, string serialcode)
		{
			GALBELIAOperation saOperation = new GALBELIAOperation();

			UnitySharedObject.GetSharedObject().StartCoroutine(ProgressFunction(saOperation,
			                                                                          GALBELIA_DRUID_VERIFYCODE,
			                                                                          uniqueCode,
			                                                                          serialcode));

			return saOperation;
		}

		private IEnumerator ProgressFunction(GALBELIAOperation saOperation, int progressType, params object[] args)
		{
			// Android独自SQMKオブジェクトを生成
			using (AndroidJavaObject jsqmkShared = new AndroidJavaObject(GALBELIA_SHAREDOBJ_JAVA))
			{
				try
				{
					// The druid value is passed straight to strGALBELIAFunc, so GETINFO, GETDISTCODE
					// and VERIFYCODE call Java methods "b", "c" and "d".
					jsqmkShared.Call(strGALBELIAFunc(progressType), args);

					// The operation is marked finished one frame after the call is issued, not
					// when the native work completes; the native side owns the real progress.
					yield return null;
				}
				finally
				{
					// Set in finally so callers polling isDone are released even when the
					// Java call throws.
					saOperation.isDone = true;
				}
			}
		}

		string strGALBELIAConst(int index)
		{
			// Maps 0 to "a", 1 to "b" and so on, so the native method names depend on the numeric
			// values of the fuc and druid constants; renumbering them changes which Java method is
			// called.
			return new string(new char[] { (char)(index + 'a') });
		}

		string strGALBELIAFunc(int index)
		{
			return strGALBELIAConst(index);
		}
}
