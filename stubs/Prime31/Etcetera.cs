// Stand-in for the Prime31 Etcetera plugin for Android: alerts, progress, web view, mail composer
// and review prompt are device UI, so they print and keep what was shown. The host presses an
// alert button, which raises alertButtonClickedEvent with its label.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;

	internal static void Clicked(string label) { if (alertButtonClickedEvent != null) alertButtonClickedEvent(label); }
}

public static class EtceteraAndroid
{
	/// <summary>Everything shown, in order, as "kind: text".</summary>
	public static readonly List<string> shown = new List<string>();
	/// <summary>The buttons of the alert on screen, none once it is answered.</summary>
	public static readonly List<string> alertButtons = new List<string>();

	private static void Show(string what)
	{
		Debug.Log("[device] " + what);
		shown.Add(what);
	}

	public static void showAlert(string title, string message, string positiveButton)
	{
		showAlert(title, message, positiveButton, null);
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Show("alert: " + title + ": " + message);
		alertButtons.Clear();
		alertButtons.Add(positiveButton);
		if (negativeButton != null) alertButtons.Add(negativeButton);
	}

	/// <summary>Host side: a finger on one of the alert's buttons.</summary>
	public static void PressAlertButton(string label)
	{
		if (!alertButtons.Contains(label)) throw new InvalidOperationException("no alert button " + label);
		alertButtons.Clear();
		EtceteraAndroidManager.Clicked(label);
	}

	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
	{
		Show("review prompt: " + title + ": " + message);
	}

	public static void showProgressDialog(string title, string message)
	{
		Show("progress: " + title);
	}

	public static void hideProgressDialog()
	{
		Show("progress hidden");
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Show("mail to " + toAddress + ": " + subject + ": " + text);
	}

	public static void showWebView(string url)
	{
		Show("web view: " + url);
	}
}
