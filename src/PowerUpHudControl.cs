/*
 * Keeps the list of active power-up bars and restacks them every frame in activation order. All
 * bars start hidden at the origin. Activating a bar first removes it from the list, so a
 * re-activated bar moves to the end of the stack with a restarted timer.
 */
using UnityEngine;
using System.Collections;

public class PowerUpHudControl : MonoBehaviour {
	
	public PowerUpHud[] power;
	private Vector3 tmp;
	private Vector3 pos;

	[HideInInspector]
	public int countPower;
	ArrayList activePowerUps;
	
	// Use this for initialization
	void Start () 
	{

		activePowerUps = new ArrayList(power.Length);
		tmp = new Vector3(0, 0, 0);
		pos = new Vector3();
		
		countPower = 0;
		Initialize ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		ShowHud ();
	}
	
	
	
	private void Initialize()
	{
		foreach(PowerUpHud p in power)
		{
			p.gameObject.transform.localPosition = tmp;
			p.gameObject.SetActive(false);
		}
	}
	
	
	private void ShowHud()
	{
		int index = 0;
		foreach(PowerUpHud g in activePowerUps)
		{
			// The first active bar sits at y 0, the second at 4 and the third at 8.
			pos.Set(0, index*4, 0);
			g.gameObject.transform.localPosition = pos;
			index++;
		}
	}
	
	
	public void AtivatePower(PowerUpHud p, float duration)
	{
		DeactivatePower (p);
		p.gameObject.SetActive (true);
		p.StartPower(duration);
		activePowerUps.Add(p);
		
		p.start = true;
	}
	
	
	
	public void DeactivatePower(PowerUpHud p)
	{
		p.EndPower ();
		p.gameObject.SetActive (false);
		activePowerUps.Remove (p);
	}
}
