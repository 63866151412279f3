/*
 * Contract for Google Play services results, each exposing its Status.
 */
namespace Com.Google.Android.Gms.Common.Api
{
public interface Result
{
	Status getStatus ();
}
}
