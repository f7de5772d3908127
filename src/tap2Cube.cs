using UnityEngine;

public class tap2Cube : MonoBehaviour
{
	/// <summary>
	/// The colour of an Evaluation value; white for none.
	/// </summary>
	public static Color GetEvaluationColor(int evaluation)
	{
		// The int is cast to Evaluation; any value without a case, including one outside the enum,
		// gives white. POOR and POORER share grey.
		switch ((Evaluation)evaluation) {
		case Evaluation.SUPER:
			return new Color(1.0f, 0.85f, 0.0f);
		case Evaluation.GREAT:
			return new Color(1.0f, 0.4f, 0.0f);
		case Evaluation.GOOD:
			return new Color(0.0f, 0.8f, 0.2f);
		case Evaluation.BAD:
			return new Color(0.3f, 0.5f, 1.0f);
		case Evaluation.POOR:
		case Evaluation.POORER:
			return Color.gray;
		default:
			return new Color(1.0f, 1.0f, 1.0f);
		}
	}
}
