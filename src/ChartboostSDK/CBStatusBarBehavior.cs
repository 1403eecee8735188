namespace ChartboostSDK
{
	public enum CBStatusBarBehavior
	{
		/// <summary>
		/// Ignore is 0, so an unset value leaves the status bar entirely to Unity.
		/// </summary>
		Ignore,             // Lets Unity control the whole status bar behavior (Unity default, Chartboost default)
		RespectButtons,     // Allows Unity to control the status bar, but Chartboost tells Unity when a click in our view starts or ends
		Respect,            // Allows Unity to control the status bar but also tells Unity if the status bar is shown or not
	}
}
