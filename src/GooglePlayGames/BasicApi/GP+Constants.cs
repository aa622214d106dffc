/*
 * Shared Play Games settings: the data source choice, leaderboard collection, start point and time
 * span, each with explicit numeric values, plus the invitation callback signature.
 */
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1,
    }

    /// <summary>
    /// Receives an invitation together with a shouldAutoAccept flag.
    /// </summary>
    public delegate void InvitationReceivedDelegate(
        Multiplayer.Invitation invitation, bool shouldAutoAccept);

    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2,
    }

    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2,
    }

    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3,
    }
}
