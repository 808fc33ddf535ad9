//-- Stand-in for UnityEngine.Advertisements (an ad service, not rebuilt): ready once initialised; a shown video calls back Finished.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool isInitialized;
		//-- Only a test's own call sets Skipped or Failed
		public static ShowResult result = ShowResult.Finished;

		public static bool isReady () { return isInitialized; }
		public static void Initialize (string gameId) { isInitialized = true; }
		public static void Show (string zoneId, ShowOptions options) {
			Debug.Log("Video shown");
			options.resultCallback(result);
		}
	}
}
