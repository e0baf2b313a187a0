/*
 * Shows a static best score, redrawn every frame, and raises it only when a strictly higher score
 * is reported.
 */
using UnityEngine;
using TMPro;

public class BestScore : MonoBehaviour
{
    public static int bestScore;
    [SerializeField] private TextMeshProUGUI bestScoreText;

    private void Start() {
        bestScoreText.text = bestScore.ToString("N0");
    }
    private void Update() {
        bestScoreText.text = bestScore.ToString("N0");
    }

    /// <summary>
    /// Ties return false: with a best of 500, a score of 500 leaves it unchanged.
    /// </summary>
    public static bool IsBest(int score)
    {
        if (score > bestScore)
        {
            bestScore = score;
            return true;
        }
        return false;
    }
}
