// Stand-in for the Google Play Games plug-in: the types that src/GooglePlayGames names and lacks,
// empty because none of their members is called.
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
    }

    public enum ResponseStatus
    {
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}
