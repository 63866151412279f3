/*
 * Contract for getting the account email, access token and ID token, directly or by callback, and
 * for setting a rationale.
 */
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{

internal interface TokenClient
{
    string GetEmail();

    void GetEmail(Action<CommonStatusCodes, string> callback);

    string GetAccessToken();

    void GetIdToken(string serverClientId, Action<string> idTokenCallback);

    void SetRationale(string rationale);
}
}
