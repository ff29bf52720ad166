namespace MobileRobot.Studio
{
	/// <summary>
	/// State of the simulation.
	/// </summary>
	public enum SimulationState
	{
		Stop,
		Play,
		Pause
	}
}
