namespace GoogleMobileAds.Api
{
	// Describes the gender to send in an ad request.
	public enum Gender
	{
		/// <summary>
		/// Unknown comes first, so it is the default value.
		/// </summary>
		Unknown,
		Male,
		Female
	}
}
