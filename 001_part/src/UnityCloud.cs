/*
 * Base class for cloud file storage. Create returns a GoogleDriveDriver. Here the virtual
 * coroutines Auth, Upload, Download, IsNewer and Delete end at once unless a subclass overrides
 * them. Result state is exposed through properties with public getters and protected setters, so
 * only this class and its subclasses can change it.
 */
using UnityEngine;
using System;
using System.Collections;

public class UnityCloud
{
	static public UnityCloud Create()
	{
		return new GoogleDriveDriver( "YOUR_CLIENT_ID.apps.googleusercontent.com" );
	}

	protected UnityCloud()
	{
	}

	public bool IsSupported
	{
		get { return isSupported; }
		protected set { isSupported = value; }
	}

	public bool IsAuthenticated
	{
		get { return isAuthenticated; }
		protected set { isAuthenticated = value; }
	}

	public byte[] Bytes
	{
		get { return bytes; }
		protected set { bytes = value; }
	}

	public bool IsOperationDone
	{
		get { return isOperationDone; }
		protected set { isOperationDone = value; }
	}

	public int OperationResult
	{
		get { return operationResult; }
		protected set { operationResult = value; }
	}

	public string ErrorMessage
	{
		get { return errorMessage; }
		protected set { errorMessage = value; }
	}

	/// <summary>
	/// Drops the held byte array reference, so Bytes reads null afterwards.
	/// </summary>
	public void ClearBytes()
	{
		Bytes = null;
	}

	/// <summary>
	/// Each base coroutine yields nothing, so running one without an override finishes immediately.
	/// </summary>
	public virtual IEnumerator Auth()
	{
		yield break;
	}

	public virtual IEnumerator Upload( string filename, byte[] content )
	{
		yield break;
	}

	public virtual IEnumerator Download( string filename )
	{
		yield break;
	}

	public virtual IEnumerator IsNewer( string filename, DateTime newerThan )
	{
		yield break;
	}

	public virtual IEnumerator Delete( string filename )
	{
		yield break;
	}

	bool isSupported = false;

	bool isAuthenticated = false;
	bool isOperationDone = false;
	byte[] bytes = null;
	int operationResult = 0;
	string errorMessage = null;

	public string appName = "DQ5";
}
