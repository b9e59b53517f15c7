// Stand-in for the Unity Ads service (UnityEngine.Advertisements, legacy API), which cannot be had here.
// Written from what Hero or Dead calls (see ../shared/notes/members.md), not from the real library.
// The service is initialized and always has an ad ready; Show prints the ad a device would play and,
// after a short ad on the frame loop, calls back resultCallback (Finished unless a test says otherwise).
using System;
using UnityEngine.StandIn;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>How long an ad plays, in unscaled seconds.</summary>
		public const float AdLength = 1f;

		/// <summary>For tests only: the result the following ads report (default Finished). Nothing in the game, host or stand-ins sets it.</summary>
		public static ShowResult nextResult = ShowResult.Finished;

		public static bool isInitialized => true;
		public static bool IsReady(string placementId) => true;

		public static void Show(string placementId, ShowOptions options)
		{
			Engine.Print("[Ad] " + placementId);
			ShowResult result = nextResult;
			Engine.After(AdLength, () => {
				Engine.Print("[Ad] " + placementId + " closed: " + result);
				options?.resultCallback?.Invoke(result);
			});
		}
	}
}
