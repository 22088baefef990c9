using UnityEngine;

/// <summary>
/// One player of the friends' ranking: the Facebook id, first name, score and picture.
/// </summary>
public class FacebookPlayer
{
	public string id;
	public string name;
	public int score;
	public Texture2D photo;
	
	public FacebookPlayer(string id, string name, int score, Texture2D photo)
	{
		this.id = id;
		this.name = name;
		this.score = score;
		this.photo = photo;
	}
}
