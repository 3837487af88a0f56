/*
 * Holds the match status and both sides' points, reachable through the last-awakened static
 * instance.
 */
using UnityEngine;

public class MatchManager : MonoBehaviour
{
    public static MatchManager instance;

    public MatchStatus matchStatus;

    public int topPoints, bottomPoints;

    private void Awake()
    {
        instance = this;
    }

    public enum MatchStatus
    {
        start,
        game
    }
}
