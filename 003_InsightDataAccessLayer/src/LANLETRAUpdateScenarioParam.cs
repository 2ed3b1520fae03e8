namespace Insight.DataAccessLayer
{
	/// <summary>
	/// The @Mode of [sln].[p_ScenarioParam_AddUpdate], the same codes as [sln].[p_Scenario_AddUpdate].
	/// </summary>
	public enum LANLETRAUpdateScenarioParam
	{
		Add = 1,
		Update = 2,
		Delete = 3
	}
}
