// Stand-in for Unity's social platform API. There is no sign-in service here, so sign-in always
// answers false and the platform's screens are only printed.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated
			{
				get { return false; }
			}

			public void Authenticate(Action<bool> callback)
			{
				Console.WriteLine("[Social] sign-in: no service");
				callback(false);
			}
		}

		public static readonly ILocalUser localUser = new LocalUser();

		public static void ShowLeaderboardUI()
		{
			Console.WriteLine("[Social] leaderboard");
		}

		public static void ShowAchievementsUI()
		{
			Console.WriteLine("[Social] achievements");
		}
	}
}
