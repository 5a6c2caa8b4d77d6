/*
 * Routes engine calls through swappable static delegate fields. Each field starts bound to the
 * matching Neon method, and SetNoNeonMode rebinds every one to the NoNeon method. Callers invoke
 * these fields, not either class directly, so the switch only affects calls made after it.
 * DeviceInit builds two paths and passes them, along with s_resNum, to whichever DevInit is bound
 * at that moment.
 */
using UnityEngine;

public class NativeCall
{
	public static string s_systempath;
	public static int s_deviceInfo;		// GPU bits set by Boot (1: PowerVR/SGX/Vivante, 16: Adreno 320)

	/// <summary>
	/// Passed to DevInit as its resNum argument. It stays 0 unless assigned before DeviceInit
	/// runs.
	/// </summary>
	public static int s_resNum;


	/// <summary>
	/// Bound when the class is initialized; within this class only SetNoNeonMode reassigns these
	/// fields.
	/// </summary>
	public static type_DevInit			DevInit					= Neon.DevInit;
	public static type_GameInit			GameInit				= Neon.GameInit;
	public static type_ResetNativePacket ResetNativePacket		= Neon.ResetNativePacket;
	public static type_GameUpdate		GameUpdate				= Neon.GameUpdate;

	public static type_MenuPortInit			MenuPortInit			= Neon.MenuPortInit;
	public static type_MenuPortResetNativePacket MenuPortResetNativePacket = Neon.MenuPortResetNativePacket;

	public static type_UnityRenderEvent UnityRenderEvent	= Neon.UnityRenderEvent;
	public static type_DebugSetMapName	DebugSetMapName			= Neon.DebugSetMapName;
	public static type_DebugSetValue	DebugSetValue			= Neon.DebugSetValue;
	public static type_DebugGetValue	DebugGetValue			= Neon.DebugGetValue;
	public static type_DebugCollSetMesh DebugCollSetMesh		= Neon.DebugCollSetMesh;

	public static type_FieldSet			FieldSet				= Neon.FieldSet;
	public static type_FileReadAllBytes FileReadAllBytes		= Neon.FileReadAllBytes;
	public static type_FreeFileMemory FreeFileMemory		= Neon.FreeFileMemory;

	public static type_ParticleSystemInit ParticleSystemInit	= Neon.ParticleSystemInit;
	public static type_ParticleSystemResetNativePacket ParticleSystemResetNativePacket = Neon.ParticleSystemResetNativePacket;

	public static type_IsLoadNativeCode IsLoadNativeCode	= Neon.IsLoadNativeCode;

	public static bool DeviceInit()
	{
		string path = Application.streamingAssetsPath;
		// Drops the first 11 and last 8 characters of the streaming assets path. For example, a
		// 40-character path gives the 21 characters starting at index 11. A path shorter than 19
		// characters makes Substring throw.
		path = path.Substring( 11, path.Length - 11 -8 );
		// Kept in s_systempath after the call, and also passed to DevInit as its galPath argument.
		s_systempath = Application.persistentDataPath + "/";
		// fileMode is always 1 here. The bool result comes from whichever DevInit delegate is
		// currently bound.
		return DevInit( path, s_systempath, 1, s_resNum );
	}

	/// <summary>
	/// Reassigns every delegate field. A delegate already copied into another variable still points
	/// at the Neon method.
	/// </summary>
	public static void SetNoNeonMode()
	{
		DevInit					= NoNeon.DevInit;
		GameInit				= NoNeon.GameInit;
		ResetNativePacket		= NoNeon.ResetNativePacket;
		GameUpdate				= NoNeon.GameUpdate;

		MenuPortInit			= NoNeon.MenuPortInit;
		MenuPortResetNativePacket = NoNeon.MenuPortResetNativePacket;

		UnityRenderEvent		= NoNeon.UnityRenderEvent;
		DebugSetMapName			= NoNeon.DebugSetMapName;
		DebugSetValue			= NoNeon.DebugSetValue;
		DebugGetValue			= NoNeon.DebugGetValue;
		DebugCollSetMesh		= NoNeon.DebugCollSetMesh;

		FieldSet				= NoNeon.FieldSet;
		FileReadAllBytes		= NoNeon.FileReadAllBytes;
		FreeFileMemory		= NoNeon.FreeFileMemory;

		ParticleSystemInit		= NoNeon.ParticleSystemInit;
		ParticleSystemResetNativePacket = NoNeon.ParticleSystemResetNativePacket;

		IsLoadNativeCode		= NoNeon.IsLoadNativeCode;
	}

	public delegate bool type_DevInit( string path, string galPath, int fileMode, int resNum );
	public delegate void type_GameInit( int[] array_i_out, int[] array_i_in, float[] array_f_in, System.IntPtr[] array_buffer );
	public delegate void type_ResetNativePacket( int[] array_i_out, int[] array_i_in, float[] array_f_in, System.IntPtr[] array_buffer );
	public delegate void type_GameUpdate( int press, int toggle );
	
	public delegate void type_MenuPortInit( short num_id, short[] id, short num_se, short[] se, short num_pict );
	public delegate void type_MenuPortResetNativePacket( short[] array_s_out, short[] array_s_in );
	
	public delegate void type_UnityRenderEvent( int eventId );
	public delegate void type_DebugSetMapName( string mapName );
	/// <summary>
	/// Through this optional parameter, value2 defaults to 0, so callers may pass only two
	/// arguments.
	/// </summary>
	public delegate void type_DebugSetValue( int valueId, int value1, int value2 = 0 );
	/// <summary>
	/// outValue1 is an array, so the bound implementation can write a value back into the caller's
	/// element.
	/// </summary>
	public delegate int type_DebugGetValue( int valueId, int[] outValue1 );
	public delegate void type_DebugCollSetMesh( Vector3[] vertex, Color32[] color, int[] indices );
	
	public delegate void type_FieldSet( int w, int h, int[] tiles, Vector2[] uv );
	public delegate System.IntPtr type_FileReadAllBytes( string path );
	public delegate void type_FreeFileMemory( System.IntPtr ptr );
	
	public delegate void type_ParticleSystemInit( Vector3[] pos, int[] idx, Vector3[] vel, Vector2[] uv, Color32[] color );
	public delegate void type_ParticleSystemResetNativePacket( Vector3[] pos, int[] idx, Vector3[] vel, Vector2[] uv, Color32[] color );

	public delegate int type_IsLoadNativeCode();
}
