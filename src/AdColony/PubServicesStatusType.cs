/*
 * Connection states of publisher services, with Unknown as the zero default.
 */
namespace AdColony
{
    public enum PubServicesStatusType
    {
        Unknown,
        Unavailable,
        Connecting,
        Available,
        Invisible,
        Maintenance,
        Disabled,
        Banned
    }
}
