using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The friends' ranking by id. The friend to beat is the one with the lowest score above mine;
/// my score starts at my own entry, or 0 when I have none.
/// </summary>
public class FacebookRanking
{
	public Dictionary<string,FacebookPlayer> ranking;
	
	public int scoreToBeat;
	public Texture2D faceToBeat;
	
	private string myId;
	private int myScore;
	
	public FacebookRanking(string myId, Dictionary<string,FacebookPlayer> ranking)
	{
		this.myId = myId;
		this.ranking = ranking;
		
		FacebookPlayer me = null;
		if(ranking.TryGetValue(myId, out me)){
			myScore = me.score;
		}
		
		FacebookPlayer next = GetNextPlayerByScore();
		if(next != null){
			scoreToBeat = next.score;
			faceToBeat = next.photo;
		}
	}
	
	public FacebookPlayer GetNextPlayerByScore()
	{
		FacebookPlayer next = null;
		foreach(FacebookPlayer player in ranking.Values)
		{
			if(player.id != myId && player.score > myScore && (next == null || player.score < next.score)){
				next = player;
			}
		}
		return next;
	}
	
	/// <summary>
	/// True when the points pass the score to beat and another friend is left above them; that
	/// friend becomes the one to beat.
	/// </summary>
	public bool UpdateMyScore(int points)
	{
		if(points <= scoreToBeat){
			return false;
		}
		
		myScore = points;
		FacebookPlayer next = GetNextPlayerByScore();
		if(next == null){
			return false;
		}
		
		scoreToBeat = next.score;
		faceToBeat = next.photo;
		return true;
	}
}
