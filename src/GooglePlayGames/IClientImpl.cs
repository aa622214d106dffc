/*
 * Internal platform hooks for the Play Games client: create a token client, build a platform
 * configuration from the client settings, and fetch player stats for a native API client pointer,
 * with the result returned through a callback.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

    internal interface IClientImpl
    {
        TokenClient CreateTokenClient(bool reset);

        PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

        void GetPlayerStats(IntPtr apiClientPtr,Action<CommonStatusCodes, PlayerStats> callback);
    }
}
