/*
 * Holds paging state for a high score table: the navigation methods move StartRank, the first rank
 * shown in the fixed set of List rows, and then call RefreshList.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighScoreList : MonoBehaviour
{
    public int StartRank;
    public int HighScoreCount;
    public int PlayerIndex = -1;

    public HighScoreElementUI[] List;

    public bool LeaderboardLoaded;

    public bool SnappedToPlayer;

    public void OnEnable()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (LeaderboardLoaded)
        {
        }
    }

    public void BackToStartMenu()
    {
        Application.LoadLevel("StartScreen");
    }

    public void GoToTop()
    {
        StartRank = 0;
        RefreshList();
    }

    public void GoToBottom()
    {
        // With 50 scores and 10 rows this gives 40, the start of the last full page.
        StartRank = HighScoreCount - List.Length;
        RefreshList();
    }

    public void GoToPlayer()
    {
        // Centres the player: PlayerIndex 37 with 10 rows gives 32, and the result never drops
        // below 0.
        StartRank = Mathf.Max(0, PlayerIndex - Mathf.FloorToInt(List.Length / 2));
        RefreshList();
    }

    public void FindPlayer()
    {

    }

    public void GoUp(int amt)
    {
        StartRank = Mathf.Max(0, StartRank - amt);
        RefreshList();
    }

    public void GoDown(int amt)
    {
        // The upper bound lets the start go past the last score by half the row count.
        StartRank = Mathf.Min(HighScoreCount + Mathf.FloorToInt(List.Length / 2), StartRank + amt);
        RefreshList();
    }

    public void RefreshList()
    {

    }
}
