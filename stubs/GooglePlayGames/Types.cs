// Stand-in for Google Play Games services (GooglePlayGames): the client configuration, and empty types the interface files name.
namespace GooglePlayGames.BasicApi {
	public class PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
	public enum CommonStatusCodes { }
	public class PlayerStats { }
}
namespace GooglePlayGames.BasicApi.Multiplayer { public class Invitation { } }
namespace GooglePlayGames { public interface TokenClient { } }
namespace GooglePlayGames.Native.PInvoke { public class PlatformConfiguration { } }
