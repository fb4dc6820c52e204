namespace JZWLEngine.Net.Protocol
{
	/// <summary>
	/// Reply listener that reads only the error code (0 is success).
	/// </summary>
	public delegate void PtAction(int errCode);

	/// <summary>
	/// Reply listener that takes the error code and the reply decoded into T (null when the reply has no body).
	/// </summary>
	public delegate void PtAction<T>(int errCode, T down);
}
