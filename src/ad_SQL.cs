/// <summary>
/// Only made at the home screen's start (homePanel.Start); nothing else of it is called.
/// </summary>
public class ad_SQL
{
	static private ad_SQL instance;
	static public ad_SQL GetInstance()
	{
		if (instance == null)
		{
			instance = new ad_SQL();
		}
		return instance;
	}
}
