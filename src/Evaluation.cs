/// <summary>
/// A tap's evaluation; 0 means none yet.
/// </summary>
public enum Evaluation
{
	SUPER = 1,
	GREAT,
	GOOD,
	BAD,
	POOR,
	POORER
}
