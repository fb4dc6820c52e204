/// <summary>
/// The error code a reply carries beside its id; 0 is success, any other value is the server's
/// reason, shown by SocketWacher.
/// </summary>
public class ErrorCode
{
    public const int SUCCESS = 0;
}
