/// <summary>
/// Types shared across modules.
/// </summary>
public static class Global
{
	/// <summary>
	/// What a code typed into ExchangCodePanel is: an invitation code (sent as 25000) or a reward
	/// exchange code (sent as 13106).
	/// </summary>
	public enum CodeType
	{
		Invitation,
		Exchange
	}
}
