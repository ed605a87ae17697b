namespace MoeOfLegends
{
	public static partial class Util
	{
		/// <summary>
		/// Tab order of the daily-functions strip shared by the activity, month card, check-in,
		/// free power and exchange panels.
		/// </summary>
		public enum DailyFunctionTabs
		{
			ACTIVITY = 0,
			MONTHCARD = 1,
			DAILY = 2,
			GET_PHYSICAL_POWER = 3,
		}
	}
}
