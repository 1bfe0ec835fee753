// Stand-in for the Google Play Games plugin and its sign-in and leaderboard service: the local
// player signs in once the platform is configured, and the best score of each leaderboard is
// kept for as long as the platform is active. The empty types are only named by the plugin pieces in src/.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;
		static PlayGamesClientConfiguration configuration;
		readonly Dictionary<string, long> best = new Dictionary<string, long>();

		public static void InitializeInstance(PlayGamesClientConfiguration config) => configuration = config;

		/// <summary>Makes this the platform that Social hands its calls to; an active one stays, with its scores.</summary>
		public static void Activate()
		{
			if (!(Social.Active is PlayGamesPlatform)) Social.Active = new PlayGamesPlatform();
		}

		public ILocalUser localUser => this;
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = configuration != null;
			Console.WriteLine(authenticated ? "play games: player signed in" : "play games: not configured");
			callback?.Invoke(authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			best[board] = Math.Max(score, best.GetValueOrDefault(board));
			callback?.Invoke(true);
		}

		public void ShowLeaderboardUI()
		{
			foreach (var b in best) Console.WriteLine("leaderboard " + b.Key + ": " + b.Value);
		}
	}

	public class TokenClient { }
	namespace Native { }
	namespace Native.Cwrapper { }
	namespace Native.PInvoke { public class PlatformConfiguration { } }
	namespace OurUtils { }
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder RequestEmail() => this;
			public Builder RequestServerAuthCode(bool forceRefresh) => this;
			public Builder RequestIdToken() => this;
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}

	public class PlayerStats { }
	public class CommonStatusCodes { }
	namespace Events { }
	namespace Nearby { }
	namespace SavedGame { }
	namespace Multiplayer { public class Invitation { } }
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
	public class PendingResult<R> { }
	public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class PlayerStats { }
	public class Stats_LoadPlayerStatsResultObject { }
}
