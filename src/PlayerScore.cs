using UnityEngine;

/// <summary>
/// One leaderboard row; the rank1 to rank3 sprites stand in for the number on the top three.
/// </summary>
public class PlayerScore : MonoBehaviour {
	
	public UISprite rank1;
	public UISprite rank2;
	public UISprite rank3;
	public UILabel playerRank;
	public UILabel playerName;
	public UILabel playerScore;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
