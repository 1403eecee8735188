/*
 * Declares four Chartboost click error codes, UriInvalid through Internal, valued 0 to 3.
 */
namespace ChartboostSDK
{
	public enum CBClickError
	{
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}
