/*
 * Platform hook that builds the native platform configuration and a per-player token client.
 */
namespace GooglePlayGames
{

internal interface IClientImpl
{
    GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();

    TokenClient CreateTokenClient(string playerId, bool reset);
}
}
