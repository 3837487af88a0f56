/*
 * Copies the MatchManager top and bottom scores into two UI texts every frame, and Awake exposes
 * the latest instance through the static field.
 */
using UnityEngine.UI;
using UnityEngine;

public class InGameGUI : MonoBehaviour
{
    public static InGameGUI instance;

    public Text topScoreText, bottomScoreText;

    public Text specialPointsText;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        topScoreText.text = MatchManager.instance.topPoints.ToString();
        bottomScoreText.text = MatchManager.instance.bottomPoints.ToString();
    }

}
