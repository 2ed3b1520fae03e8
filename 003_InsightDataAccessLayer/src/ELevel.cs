namespace Insight.DataAccessLayer
{
	/// <summary>
	/// The level a parameter or setting belongs to: the int is sent to the setting procedures,
	/// the name to the parameter procedures.
	/// </summary>
	public enum ELevel
	{
		Global = 0,
		Solution = 1,
		Project = 2,
		Model = 3
	}
}
