/*
 * Defines data-only types for cloud storage notifications: document additions, changes and
 * removals, and key-value changes with typed old and new values. It also defines document version
 * metadata, error codes and document states. None of these types has behavior.
 */
using System;

public enum JCloudDocumentChangeType
{
	/// <summary>
	/// Values are explicit, so an integer cast to this enum keeps its meaning even if members are
	/// reordered.
	/// </summary>
	Added = 0,
	Changed = 1,
	Removed = 2
}

public struct JCloudDocumentExternalChange
{
	public string			documentIdentifier;
	public JCloudDocumentChangeType change;
}

public enum JCloudDataChangeReason
{
	JCloudDataServerChange        = 0,
	JCloudDataInitialSyncChange   = 1,
	JCloudDataQuotaViolationChange  = 2,
	JCloudDataAccountChange       = 3
}

public enum JCloudDataValueType
{
	/// <summary>
	/// Only the first member is numbered; the rest follow as 1, 2 and 3, so inserting a member
	/// shifts every later value.
	/// </summary>
	JCloudDataNull = 0,
	JCloudDataInt,
	JCloudDataFloat,
	JCloudDataString
}

public struct JCloudKeyValueChange
{
	public string key;
	public JCloudDataValueType oldValueType;
	public object oldValue;    // 当該valueTypeに応じた値を適切に格納したものをセットしてください。
	public JCloudDataValueType newValueType;
	public object newValue;    // 当該valueTypeに応じた値を適切に格納したものをセットしてください。
}

public struct JCloudDataExternalChange
{
	public JCloudDataChangeReason		reason;
	public JCloudKeyValueChange[]	changedKeys;
}

/// <summary>
/// Document versions metadata
/// </summary>
public struct JCloudDocumentVersionMetadata
{
	public byte[] uniqueId;
	public DateTime downloadedDate;
	public bool isConflicting;
}

public struct JCloudDocumentVersions
{
	public string identifier;
	public JCloudDocumentVersionMetadata[] metadata;
}

/// <summary>
/// Document error.
/// </summary>
public enum JCloudDocumentError
{
	PluginError = 0,
	InvalidArguments = 1,
	DocumentNotFound = 2,
	OverwriteError = 3,
	NativeError = 4,
	CloudUnavailable = 5,
	InvalidVersionIdentifier = 6,
	InvalidVersionsHash = 7,
	DownloadTimeout = 8,
	InvalidPlatform = 9
}

/// <summary>
/// Document state.
/// </summary>
public enum JCloudDocumentState
{
	/// <summary>
	/// Implicit values run from 0 to 4 in declaration order.
	/// </summary>
	JCloudDocumentStateClosed = 0,
	JCloudDocumentStateOpening,
	JCloudDocumentStateNormal,
	JCloudDocumentStateInConflict,
	JCloudDocumentStateEditingDisabled
}
