// Stand-in for Google Play services' Android bindings (Com.Google.Android.Gms.*): empty types the interface files name.
namespace Com.Google.Android.Gms.Common.Api {
	public class Status { }
	public class GoogleApiClient { }
	public class PendingResult<R> { }
}
namespace Com.Google.Android.Gms.Games.Stats {
	public class PlayerStats { }
	public class Stats_LoadPlayerStatsResultObject { }
}
