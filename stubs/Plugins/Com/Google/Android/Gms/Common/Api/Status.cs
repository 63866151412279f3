// Stand-in for Status of Google Play services (com.google.android.gms.common.api), which
// src/Com names: empty because none of its members is called.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }
}
