/*
 * Generic callback whose onResult receives an outcome constrained to Result.
 */
namespace Com.Google.Android.Gms.Common.Api
{
/**
 * Receives a callback.
 */
public interface ResultCallback<R> where R : Result
{
	void onResult (R arg_Result_1);
}
}
