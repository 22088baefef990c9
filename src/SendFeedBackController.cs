/*
 * Runs the feedback mail screen. Show hides the listed objects and turns on an IMGUI text area,
 * sized and placed in screen percentages. Send checks the text against the minimum length; if it
 * passes, it opens the mail composer with a device signature appended, or an alert if mail is
 * unavailable. Send then always closes. Close restores the hidden objects and resets the text to
 * its inspector value.
 */
using UnityEngine;

public class SendFeedBackController : MonoBehaviour {
	public GameObject bgMail;
	public GameObject[] objectsToHide;
	public int minCharactersToSend;
	public string toAddress;
	public string subject;
	private string signature;

	public float sizeTextMessage;
	public GUIStyle styleTexBox;

	public Vector2 sizeBoxMessage;
	public Vector2 positionTextMessage;
	
	private bool writeText;
	public string stringEmail;
	private string initText;
	private string lastText;
	
	public TextMesh stringStart;
	
	
	// Use this for initialization
	void Start () 
	{
		bgMail.SetActive (false);
		// The signature is built once from the OS and device model and is added only to the sent
		// message, never shown in the text area.
		signature = "\n" + "---------------------------------------" + "\n" + "Version  " + SystemInfo.operatingSystem + "\n" + SystemInfo.deviceModel;

		initText = stringEmail;

		GUI.FocusControl(string.Empty);
		lastText = initText;

		LogEvents.logClickCredits ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Hides the placeholder mesh once any text exists. Nothing here turns it back on.
		if(stringEmail.Length > 0 && stringStart != null)
		{
			stringStart.renderer.enabled = false;
		}
	}
	
	
	public void Show()
	{
		foreach(GameObject g in objectsToHide)
		{
			g.SetActive (false);
		}
		bgMail.SetActive (true);
		writeText = true;
	}

	public void Close()
	{
		foreach(GameObject g in objectsToHide)
		{
			g.SetActive (true);
		}
		bgMail.SetActive (false);
		stringEmail = initText;
		lastText = initText;
		writeText = false;
	}


	public void Send()
	{
		if (stringEmail.Length >= minCharactersToSend) 
		{
			if(EtceteraBindingZalvedor.isEmailAvailable())
			{	
				
				string msg = stringEmail;
				EtceteraBindingZalvedor.showMailComposer( toAddress, subject, msg + signature , false);
				Debug.Log("composing feedback mail");

				LogEvents.logFeedbackSent();
       			}else{
       				EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton( "Mail not available", "Configure your email account to send the message:\n\nSettings > Mail, Contacts, Calendars > Accounts", "OK", string.Empty );
				Debug.Log("mail not available");
			}
		}
		Close ();		
	}

	private Vector2 GetPorcentPixel(Vector2 screenPorcent)
	{
		Vector2 porcent = Vector2.zero;
		// Converts percentages to pixels; for example, (50, 10) on a 1280x720 screen gives (640,
		// 72).
		porcent.x = (screenPorcent.x * Screen.width)/100;
		porcent.y = (screenPorcent.y * Screen.height)/100;
		return porcent;
	}

	private float GetPorcentFontSize(float size)
	{
		float proportion = 0;
		float unitSize = (size)*Screen.height/100;
		// Font size grows with the square of size. For example, size 3 on a 720-pixel-high screen
		// gives 3 * 21.6 = 64.8, which is cast to 64.
		proportion = size*unitSize;
		return proportion;
	}
	
	
	void  OnGUI ()
	{
		if(writeText)
		{
			styleTexBox.fontSize = (int)GetPorcentFontSize(sizeTextMessage);
			Vector2 sizeGui = GetPorcentPixel(sizeBoxMessage);
			Vector2 positionGui = GetPorcentPixel(positionTextMessage);
			stringEmail = GUI.TextArea(new Rect(positionGui.x,positionGui.y,sizeGui.x,sizeGui.y), stringEmail, styleTexBox);
		}
	}
	
}
