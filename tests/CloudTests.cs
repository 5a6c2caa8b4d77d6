// Cloud save: UnityCloud's Google Drive driver against the Drive stand-in.
using System;
using System.Collections;
using System.Threading;
using Drive;
using Xunit;

/// <summary>
/// Runs UnityCloud's sign-in, upload, newer-than check, download and delete against a local
/// DriveServer. GoogleDriveDriver is pointed at that server through its static base URL. After each
/// operation the tests check the result, bytes and error message that the UnityCloud object keeps.
/// </summary>
public class CloudTests
{
	/// <summary>
	/// Steps a coroutine to its end, sleeping a millisecond between steps, and fails after 5000
	/// steps instead of hanging.
	/// </summary>
	static void Run(IEnumerator e)
	{
		for (int i = 0; e.MoveNext(); i++) { Assert.True(i < 5000, "coroutine did not end"); Thread.Sleep(1); }
	}

	[Fact]
	public void SavesComparesLoadsAndDeletesAFile()
	{
		using (DriveServer server = new DriveServer()) {
			GoogleDriveDriver.s_baseUrl = server.BaseUrl;
			UnityCloud cloud = UnityCloud.Create();
			Run(cloud.Auth());
			Assert.True(cloud.IsAuthenticated);
			byte[] data = { 1, 2, 3, 250 };
			Run(cloud.Upload("save1", new byte[] { 9 }));
			// A second upload under the same name replaces the first, so the later download
			// returns data and not the single byte 9.
			Run(cloud.Upload("save1", data));
			// OperationResult is 1 when the stored file is newer than the given time and 0 when it
			// is older.
			Run(cloud.IsNewer("save1", DateTime.UtcNow.AddHours(-1)));
			Assert.Equal(1, cloud.OperationResult);
			Run(cloud.IsNewer("save1", DateTime.UtcNow.AddHours(1)));
			Assert.Equal(0, cloud.OperationResult);
			Assert.Null(cloud.ErrorMessage);
			Run(cloud.Download("save1"));
			Assert.Equal(data, cloud.Bytes);
			Run(cloud.Delete("save1"));
			// Downloading a deleted file still ends the operation, with an error message in place
			// of bytes.
			Run(cloud.Download("save1"));
			Assert.True(cloud.IsOperationDone);
			Assert.NotNull(cloud.ErrorMessage);
		}
	}

	[Fact]
	public void RefusedSignInLeavesCloudSignedOut()
	{
		using (DriveServer server = new DriveServer()) {
			GoogleDriveDriver.s_baseUrl = server.BaseUrl;
			server.RefusedClients.Add("YOUR_CLIENT_ID.apps.googleusercontent.com");
			UnityCloud cloud = UnityCloud.Create();
			Run(cloud.Auth());
			Assert.False(cloud.IsAuthenticated);
			Assert.NotNull(cloud.ErrorMessage);
		}
	}

	// A request with a body (sign-in) ends with the network error as one without.
	[Fact]
	public void UnreachableServiceEndsTheOperationWithTheError()
	{
		// The server is disposed at once, so the base URL points at a closed endpoint and the
		// sign-in request cannot connect.
		using (DriveServer server = new DriveServer()) GoogleDriveDriver.s_baseUrl = server.BaseUrl;
		UnityCloud cloud = UnityCloud.Create();
		Run(cloud.Auth());
		Assert.True(cloud.IsOperationDone);
		Assert.Contains("ConnectFailure", cloud.ErrorMessage);
	}
}
