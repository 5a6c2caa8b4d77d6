/// <summary>
/// Http operation.
/// </summary>
public class GALBELIAOperation
{
	/// <summary>Established completion status on the processing in the Web API.</summary>
	public bool isDone = false;

	/// <summary>Whether caused an error in the processing Web API.</summary>
	public bool isError = false;

	/// <summary>Error code by GALBELIA SDK.</summary>
	public int errorCode = 0;

	/// <summary>Result details.</summary>
	public string resultData = null;
}
