/// <summary>
/// Builder trips as static hooks. They are plain fields, not events, because Repository assigns
/// them with = (only the latest Repository receives them). MoveToWaypoint raises them.
/// </summary>
public static class Builder_EventManager {
	public static System.Action ReturnHomeAction;
	public static System.Action GoOutFromHome;
}
