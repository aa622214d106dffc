/*
 * Contract for loading player statistics through a GoogleApiClient, with the answer delivered as a
 * PendingResult.
 */
using Com.Google.Android.Gms.Common.Api;

using Com.Google.Android.Gms.Games.Stats;

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface Stats
	{
		PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
}
