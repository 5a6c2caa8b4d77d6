using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Cloud storage in the app's own space on Google Drive (REST v3, appDataFolder), each file named
/// appName/filename. Every request runs in the background while the coroutine yields a frame at a time.
/// OperationResult is 1 when the last operation succeeded (for IsNewer: and the file is newer), else 0.
/// </summary>
public class GoogleDriveDriver : UnityCloud
{
	/// <summary>
	/// Address of the Drive and sign-in servers.
	/// </summary>
	public static string s_baseUrl = "https://www.googleapis.com/";

	string m_clientId;
	string m_token;
	string m_name;
	string m_id;
	HttpWebRequest m_request;
	byte[] m_body;

	public GoogleDriveDriver( string clientId )
	{
		m_clientId = clientId;
		IsSupported = true;
	}

	/// <summary>
	/// Asks the token endpoint for an access token for the client id.
	/// </summary>
	public override IEnumerator Auth()
	{
		m_token = null;
		IAsyncResult ar = Send( "POST", "oauth2/v4/token", "application/x-www-form-urlencoded",
			Encoding.UTF8.GetBytes( "grant_type=client_credentials&client_id=" + Uri.EscapeDataString( m_clientId ) ) );
		while( !ar.IsCompleted ) yield return null;
		if( Receive( ar ) ) m_token = Field( "access_token" );
		IsAuthenticated = m_token != null;
		IsOperationDone = true;
	}

	/// <summary>
	/// Stores the content under the name: a new file is made first, an existing one is overwritten.
	/// </summary>
	public override IEnumerator Upload( string filename, byte[] content )
	{
		IAsyncResult ar = Find( filename );
		while( !ar.IsCompleted ) yield return null;
		if( Receive( ar ) && ( m_id = Field( "id" ) ) == null ) {
			ar = Send( "POST", "drive/v3/files", "application/json",
				Encoding.UTF8.GetBytes( "{\"name\":\"" + m_name + "\",\"parents\":[\"appDataFolder\"]}" ) );
			while( !ar.IsCompleted ) yield return null;
			if( Receive( ar ) ) m_id = Field( "id" );
		}
		if( m_id != null ) {
			ar = Send( "PATCH", "upload/drive/v3/files/" + m_id + "?uploadType=media", "application/octet-stream", content );
			while( !ar.IsCompleted ) yield return null;
			Receive( ar );
		}
		IsOperationDone = true;
	}

	/// <summary>
	/// Fetches the file's content into Bytes.
	/// </summary>
	public override IEnumerator Download( string filename )
	{
		IAsyncResult ar = Find( filename );
		while( !ar.IsCompleted ) yield return null;
		if( Found( ar ) ) {
			ar = Send( "GET", "drive/v3/files/" + m_id + "?alt=media", null, null );
			while( !ar.IsCompleted ) yield return null;
			if( Receive( ar ) ) Bytes = m_body;
		}
		IsOperationDone = true;
	}

	/// <summary>
	/// OperationResult 1 when the stored file was modified after newerThan.
	/// </summary>
	public override IEnumerator IsNewer( string filename, DateTime newerThan )
	{
		IAsyncResult ar = Find( filename );
		while( !ar.IsCompleted ) yield return null;
		if( Found( ar ) ) {
			DateTime modified = DateTime.Parse( Field( "modifiedTime" ), CultureInfo.InvariantCulture,
				DateTimeStyles.AdjustToUniversal );
			OperationResult = modified > newerThan.ToUniversalTime() ? 1 : 0;
		}
		IsOperationDone = true;
	}

	public override IEnumerator Delete( string filename )
	{
		IAsyncResult ar = Find( filename );
		while( !ar.IsCompleted ) yield return null;
		if( Found( ar ) ) {
			ar = Send( "DELETE", "drive/v3/files/" + m_id, null, null );
			while( !ar.IsCompleted ) yield return null;
			Receive( ar );
		}
		IsOperationDone = true;
	}

	/// <summary>
	/// Starts a search for the file by name in the app data folder.
	/// </summary>
	IAsyncResult Find( string filename )
	{
		m_name = appName + "/" + filename;
		m_id = null;
		return Send( "GET", "drive/v3/files?spaces=appDataFolder&fields=files(id,modifiedTime)&q="
			+ Uri.EscapeDataString( "name='" + m_name + "' and 'appDataFolder' in parents" ), null, null );
	}

	/// <summary>
	/// Ends the search: true with m_id set when the file exists, else ErrorMessage says why.
	/// </summary>
	bool Found( IAsyncResult ar )
	{
		if( Receive( ar ) && ( m_id = Field( "id" ) ) == null ) {
			ErrorMessage = "File not found: " + m_name;
			OperationResult = 0;
		}
		return m_id != null;
	}

	/// <summary>
	/// Starts a request, with the access token once signed in; the body is written before it goes.
	/// </summary>
	IAsyncResult Send( string method, string path, string type, byte[] data )
	{
		IsOperationDone = false;
		m_request = (HttpWebRequest)WebRequest.Create( s_baseUrl + path );
		m_request.Method = method;
		if( m_token != null ) m_request.Headers["Authorization"] = "Bearer " + m_token;
		if( data != null ) {
			m_request.ContentType = type;
			m_request.ContentLength = data.Length;
			try {
				using( Stream s = m_request.GetRequestStream() ) s.Write( data, 0, data.Length );
			} catch( WebException ) {
				// The response ends with the same error, which Receive reports.
			}
		}
		return m_request.BeginGetResponse( null, null );
	}

	/// <summary>
	/// Ends a request and keeps the answer's body. True on success; otherwise ErrorMessage holds the
	/// server's message (or the network error).
	/// </summary>
	bool Receive( IAsyncResult ar )
	{
		HttpWebResponse res;
		m_body = null;
		try {
			res = (HttpWebResponse)m_request.EndGetResponse( ar );
		} catch( WebException e ) {
			res = (HttpWebResponse)e.Response;
			ErrorMessage = e.Message;
		}
		if( res != null ) {
			using( res ) {
				MemoryStream ms = new MemoryStream();
				res.GetResponseStream().CopyTo( ms );
				m_body = ms.ToArray();
				if( (int)res.StatusCode < 300 ) ErrorMessage = null;
				else ErrorMessage = Field( "message" ) ?? Field( "error_description" ) ?? res.StatusDescription;
			}
		}
		OperationResult = ErrorMessage == null ? 1 : 0;
		return ErrorMessage == null;
	}

	/// <summary>
	/// The first string field of that name in the JSON answer, or null.
	/// </summary>
	string Field( string name )
	{
		Match m = Regex.Match( Encoding.UTF8.GetString( m_body ), "\"" + name + "\"\\s*:\\s*\"((?:[^\"\\\\]|\\\\.)*)\"" );
		return m.Success ? Regex.Unescape( m.Groups[1].Value ) : null;
	}
}
