/// <summary>
/// Gives three collider tag names the fixed integer values 0, 1 and 2.
/// </summary>
public enum ColliderTag : int {
	Player = 0,
	LookCol = 1,
	LookColClose = 2,
}
