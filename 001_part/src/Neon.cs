/*
 * Declares two static P/Invoke tables that have the same entry points, signatures and defaults,
 * and differ only in the native library named by their DLLName constants. A caller uses one class
 * or the other. The runtime resolves the named library when one of its methods is first called, so
 * a missing library shows up as an exception at that call. The calls cover setup, packet reset,
 * the per-frame update, menu, debug, field, file, particle and a load check.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

public static class Neon {
	/// <summary>
	/// Bare library name with no prefix or extension; the runtime adds the platform's prefix and
	/// suffix when it looks the name up.
	/// </summary>
	public const string DLLName = "dq5core";
	
	/// <summary>
	/// The strings marshal with the default ANSI charset, and the bool return marshals as a
	/// four-byte value by default.
	/// </summary>
	[DllImport(DLLName, EntryPoint="DevInit")]
	public static extern bool DevInit(string path, string galPath, int fileMode, int resNum);
	/// <summary>
	/// Blittable arrays marked In and Out are passed as pointers to their elements, so values the
	/// native side writes appear in these managed arrays after the call.
	/// </summary>
	[DllImport(DLLName, EntryPoint="GameInit")]
	public static extern void GameInit(
		[In, Out] int[] 	array_i_out,
		[In, Out] int[] 	array_i_in,
		[In, Out] float[] 	array_f_in,
		[In, Out] IntPtr[]	array_buffer);
	/// <summary>
	/// Takes the same four arrays, in the same order and with the same element types, as GameInit.
	/// </summary>
	[DllImport(DLLName, EntryPoint="ResetNativePacket")]
	public static extern void ResetNativePacket(
		[In, Out] int[] 	array_i_out,
		[In, Out] int[] 	array_i_in,
		[In, Out] float[] 	array_f_in,
		[In, Out] IntPtr[] 	array_buffer);
	[DllImport(DLLName, EntryPoint="GameUpdate")]
	public static extern void GameUpdate(int press, int toggle);
	/// <summary>
	/// The short counts go by value next to their short arrays, so each count has to match the
	/// array it describes.
	/// </summary>
	[DllImport(DLLName, EntryPoint="MenuPortInit")]
	public static extern void MenuPortInit(
		short 		  num_id,
		[In, Out] short[] id,
		short 		  num_se,
		[In, Out] short[] se,
		short 		  num_pict);
	[DllImport(DLLName, EntryPoint="MenuPortResetNativePacket")]
	public static extern void MenuPortResetNativePacket(
		[In, Out] short[] array_s_out,
		[In, Out] short[] array_s_in);
	[DllImport(DLLName, EntryPoint="UnityRenderEvent")]
	public static extern void UnityRenderEvent(int eventId);

	// Debugger
	[DllImport(DLLName, EntryPoint="DebugSetMapName")]
	public static extern void DebugSetMapName(string mapName);
	[DllImport(DLLName, EntryPoint="DebugSetValue")]
	public static extern void DebugSetValue(int valueId, int value1, int value2=0);
	[DllImport(DLLName, EntryPoint="DebugGetValue")]
	public static extern int DebugGetValue(int valueId, [In, Out] int[] outValue1);
	/// <summary>
	/// Vector3 and Color32 are blittable structs and pass as raw element pointers, and no array
	/// lengths go with them.
	/// </summary>
	[DllImport(DLLName, EntryPoint="DebugCollSetMesh")]
	public static extern void DebugCollSetMesh(Vector3[] vertex, Color32[] color, int[] indices);

	[DllImport(DLLName, EntryPoint="FieldSet")]
	public static extern void FieldSet(int w, int h, int[] tiles, Vector2[] uv);

	// File
	[DllImport(DLLName, EntryPoint="FileReadAllBytes")]
	public static extern IntPtr FileReadAllBytes(string path);
	[DllImport(DLLName, EntryPoint="FreeFileMemory")]
	public static extern void   FreeFileMemory(IntPtr ptr);

	// Particle
	[DllImport(DLLName, EntryPoint="ParticleSystemInit")]
	public static extern void ParticleSystemInit(
		[In, Out] Vector3[]	pos,
		[In, Out] int[]		idx,
		[In, Out] Vector3[]	vel,
		[In, Out] Vector2[]	uv,
		[In, Out] Color32[]	color);
	/// <summary>
	/// Takes the same five arrays, in the same order, as ParticleSystemInit.
	/// </summary>
	[DllImport(DLLName, EntryPoint="ParticleSystemResetNativePacket")]
	public static extern void ParticleSystemResetNativePacket(
		[In, Out] Vector3[]	pos,
		[In, Out] int[]		idx,
		[In, Out] Vector3[]	vel,
		[In, Out] Vector2[]	uv,
		[In, Out] Color32[]	color);

	// Load check
	[DllImport(DLLName, EntryPoint="IsLoadNativeCode")]
	public static extern int IsLoadNativeCode();
}
/// <summary>
/// Keeps every declaration in Neon, so a change to any signature has to be made in both classes.
/// </summary>
public static class NoNeon {
	public const string DLLName = "dq5core_n";
	
	[DllImport(DLLName, EntryPoint="DevInit")]
	public static extern bool DevInit(string path, string galPath, int fileMode, int resNum);
	[DllImport(DLLName, EntryPoint="GameInit")]
	public static extern void GameInit(
		[In, Out] int[] 	array_i_out,
		[In, Out] int[] 	array_i_in,
		[In, Out] float[] 	array_f_in,
		[In, Out] IntPtr[] 	array_buffer);
	[DllImport(DLLName, EntryPoint="ResetNativePacket")]
	public static extern void ResetNativePacket(
		[In, Out] int[] 	array_i_out,
		[In, Out] int[] 	array_i_in,
		[In, Out] float[] 	array_f_in,
		[In, Out] IntPtr[] 	array_buffer);
	[DllImport(DLLName, EntryPoint="GameUpdate")]
	public static extern void GameUpdate(int press, int toggle);
	[DllImport(DLLName, EntryPoint="MenuPortInit")]
	public static extern void MenuPortInit(
		short 		  num_id,
		[In, Out] short[] id,
		short 		  num_se,
		[In, Out] short[] se,
		short 		  num_pict);
	[DllImport(DLLName, EntryPoint="MenuPortResetNativePacket")]
	public static extern void MenuPortResetNativePacket(
		[In, Out] short[] array_s_out,
		[In, Out] short[] array_s_in);
	[DllImport(DLLName, EntryPoint="UnityRenderEvent")]
	public static extern void UnityRenderEvent(int eventId);

	// Debugger
	[DllImport(DLLName, EntryPoint="DebugSetMapName")]
	public static extern void DebugSetMapName(string mapName);
	[DllImport(DLLName, EntryPoint="DebugSetValue")]
	public static extern void DebugSetValue(int valueId, int value1, int value2=0);
	[DllImport(DLLName, EntryPoint="DebugGetValue")]
	public static extern int DebugGetValue(int valueId, [In, Out] int[] outValue1);
	[DllImport(DLLName, EntryPoint="DebugCollSetMesh")]
	public static extern void DebugCollSetMesh(Vector3[] vertex, Color32[] color, int[] indices);

	[DllImport(DLLName, EntryPoint="FieldSet")]
	public static extern void FieldSet(int w, int h, int[] tiles, Vector2[] uv);
	
	// File
	[DllImport(DLLName, EntryPoint="FileReadAllBytes")]
	public static extern IntPtr FileReadAllBytes(string path);
	[DllImport(DLLName, EntryPoint="FreeFileMemory")]
	public static extern void   FreeFileMemory(IntPtr ptr);

	// Particle
	[DllImport(DLLName, EntryPoint="ParticleSystemInit")]
	public static extern void ParticleSystemInit(
		[In, Out] Vector3[]	pos,
		[In, Out] int[]		idx,
		[In, Out] Vector3[]	vel,
		[In, Out] Vector2[]	uv,
		[In, Out] Color32[]	color);
	[DllImport(DLLName, EntryPoint="ParticleSystemResetNativePacket")]
	public static extern void ParticleSystemResetNativePacket(
		[In, Out] Vector3[]	pos,
		[In, Out] int[]		idx,
		[In, Out] Vector3[]	vel,
		[In, Out] Vector2[]	uv,
		[In, Out] Color32[]	color);

	// Load check
	[DllImport(DLLName, EntryPoint="IsLoadNativeCode")]
	public static extern int IsLoadNativeCode();
}
