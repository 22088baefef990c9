using UnityEngine;

/// <summary>The GameScene's parts that the run tests look at, and what they place on the track.</summary>
public static class Run
{
	public static GameControl Control { get { return Host.Get<GameControl>("GameControl"); } }
	public static PlayerBehaviour Player { get { return Host.Get<PlayerBehaviour>("Player"); } }
	public static AudioGameManager Audio { get { return Host.Get<AudioGameManager>("AudioManager"); } }
	public static LevelBlocksNew Level { get { return Host.Get<LevelBlocksNew>("Level"); } }
	public static Animator Animator { get { return Player.playerAnimator; } }

	/// <summary>Takes every obstacle, pickup and camera zone off the track, so only what a test places is met.</summary>
	public static void QuietTrack()
	{
		foreach (Transform block in Level.transform)
		{
			foreach (Transform child in block)
			{
				if (child.GetComponent<CollectableBehaviour>() != null || child.GetComponent<Collider>() != null) Object.Destroy(child.gameObject);
			}
		}
	}

	/// <summary>A still object with a box collider where the player is, offset by (x, y, z).</summary>
	public static GameObject Place(string tag, float x, float y, float z, bool trigger)
	{
		GameObject go = new GameObject(tag);
		go.tag = tag;
		go.transform.position = Player.transform.position + new Vector3(x, y, z);
		Scenes.Box(go, 2, 1, 1, trigger);
		return go;
	}

	/// <summary>A star, totem or gift on the track, placed as Place does.</summary>
	public static CollectableCoinBehaviour Star(bool special, bool gift, float x, float z)
	{
		GameObject go = Place("Untagged", x, 0.5f, z, true);
		go.GetComponent<Collider>().size = Vector3.one;
		CollectableCoinBehaviour star = go.AddComponent<CollectableCoinBehaviour>();
		star.coinValue = 1;
		star.special = special;
		star.gift = gift;
		star.yellowStar = Scenes.Make("Yellow", go);
		star.redStar = Scenes.Make("Red", go);
		return star;
	}
}
