/*
 * Packs a refresh token and an access token into one semicolon-separated string and splits it
 * back. For example, refresh "r1" and access "a1" become "r1;a1".
 */
using Devart.Connectivity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Devart.Data.QuickBooks
{
	internal class TokenSerializer : MKeyManager
	{
		private const string REFRESH_TOKEN_KEY = "RefreshToken";
		private const string ACCESS_TOKEN_KEY = "AccessToken";

		public string JoinTokens(Dictionary<string, string> mKeyObject)
		{
			StringBuilder mKeyStrB = new StringBuilder();

			// Returns null unless both keys are present.
			if (mKeyObject.ContainsKey(REFRESH_TOKEN_KEY) && mKeyObject.ContainsKey(ACCESS_TOKEN_KEY))
			{
				mKeyStrB.Append(mKeyObject[REFRESH_TOKEN_KEY]);
				mKeyStrB.Append(";");
				mKeyStrB.Append(mKeyObject[ACCESS_TOKEN_KEY]);
				
				return mKeyStrB.ToString();
			}
			return null;
		}
		
		public Dictionary<string, string> SplitTokens(string mKeyString)
		{
			Dictionary<string, string> mKeyObj = new Dictionary<string, string>();

			// A null string yields two empty tokens. A string without ";" becomes the refresh
			// token with an empty access token. Text after a second ";" is dropped.
			string[] tokenPair = mKeyString?.Split(';') ?? new string[]{"", ""};
			mKeyObj.Add(REFRESH_TOKEN_KEY, tokenPair[0]);
			mKeyObj.Add(ACCESS_TOKEN_KEY, tokenPair.Length > 1 ? tokenPair[1] : "");

			return mKeyObj;
		}

		public string ExtractRefreshToken(string mKeyString)
		{
			return SplitTokens(mKeyString)[REFRESH_TOKEN_KEY];
		}

		public string ExtractAccessToken(string mKeyString)
		{
			return SplitTokens(mKeyString)[ACCESS_TOKEN_KEY];
		}

	}
}
