/*
 * Internal contracts for the games client: IClientImpl supplies a native platform configuration
 * and a TokenClient per player id, and TokenClient returns email and tokens either directly or
 * through callbacks. DataSource chooses cached-or-network versus network-only reads.
 */
using System;

namespace GooglePlayGames {
	internal interface IClientImpl {
		GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();
		TokenClient CreateTokenClient(string playerId, bool reset);
	}

	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

	internal interface TokenClient {
		string GetEmail();
		void GetEmail(Action<GooglePlayGames.BasicApi.CommonStatusCodes, string> callback);
		string GetAccessToken();
		void GetIdToken(string serverClientId, Action<string> idTokenCallback);
		void SetRationale(string rationale);
	}
}

namespace GooglePlayGames.BasicApi {
	public enum DataSource {
		ReadCacheOrNetwork = 0,
		ReadNetworkOnly = 1,
	}
}
