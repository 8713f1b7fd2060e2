/// <summary>
/// Which link a route follows at its end; RouteFollower always asks for Unknown.
/// </summary>
public enum RouteDirection
{
    Unknown
}
