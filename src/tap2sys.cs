using UnityEngine;

/// <summary>
/// The tap game's state, which tap2CanvasControl shows.
/// </summary>
public class tap2sys : MonoBehaviour
{
	public int m_score;
	public int m_difficulty;
	public bool m_isStartGame;
	// An Evaluation value, or 0 for none.
	public int m_lastEvaluation;
	public int m_OKcubeNum;
}
