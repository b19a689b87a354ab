// Stand-in for PUN classic's ErrorCode (operation error codes; the stand-in uses the room ones in its failure callbacks).
public class ErrorCode
{
    public const int InvalidAuthentication = 32767;
    public const int GameIdAlreadyExists = 32766;
    public const int GameFull = 32765;
    public const int GameClosed = 32764;
    public const int NoRandomMatchFound = 32760;
    public const int GameDoesNotExist = 32758;
    public const int MaxCcuReached = 32757;
    public const int InvalidRegion = 32756;
    public const int AuthenticationTicketExpired = 32753;
}
