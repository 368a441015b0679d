/*
 * Submits scores to one fixed leaderboard and opens it through the GoogleGPGS singleton, with an
 * on-screen button that also opens it.
 */
using UnityEngine;

public class LeaderboardManager : MonoBehaviour,ILeaderboard {

	private string leaderboardId = "LEADERBOARD_ID";

	public void SubmitScore (long score)
	{
		GoogleGPGS.Instance ().SubmitScore (leaderboardId,score);
	}

	public void ShowLeaderboard()
	{
		GoogleGPGS.Instance ().ShowLeaderboard (leaderboardId);
	}

	void OnGUI()
	{
		if(GUI.Button(new Rect(0,0,100,100),"Press"))
		{
			ShowLeaderboard();
		}
	}
}
