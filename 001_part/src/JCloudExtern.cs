/*
 * Declares a sequentially laid out struct of five native pointers and an item count, keeping field
 * order fixed for interop marshalling.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class JCloudExtern
{
	[StructLayout(LayoutKind.Sequential)]
	public struct JCloudDocumentVersionsInternal
	{
		public System.IntPtr identifiers;
		public System.IntPtr identifierLengths;
		public System.IntPtr metadataArray;
		public System.IntPtr metadataArrayLengths;
		public System.IntPtr error;
		public int count;
	}
}
