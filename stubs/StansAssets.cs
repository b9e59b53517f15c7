// Stand-in for Stan's Assets native plug-ins (Android Native / iOS Native: preloader, message dialog,
// share intent, iOS pop-up; SA.Common.Models.Result), which cannot be had here.
// Written from what Hero or Dead calls (see ../shared/notes/members.md), not from the real library.
// Each call prints what a device would show. An open AndroidMessage stays open until the host's user
// closes it (AndroidMessage.CloseOpen), which fires its ActionComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public enum AndroidDialogResult { YES, NO, NEUTRAL, CLOSED }

public class AndroidNativeUtility
{
	/// <summary>Whether the preloader (a modal spinner) is on screen.</summary>
	public static bool preloaderShown { get; private set; }

	public static void ShowPreloader(string title, string message)
	{
		preloaderShown = true;
		Engine.Print("[Preloader] " + title + ": " + message);
	}

	public static void HidePreloader()
	{
		if (!preloaderShown) return;
		preloaderShown = false;
		Engine.Print("[Preloader] hidden");
	}
}

/// <summary>A native message dialog with one OK button.</summary>
public class AndroidMessage
{
	static readonly List<AndroidMessage> open = new List<AndroidMessage>();

	public string title { get; }
	public string message { get; }
	public event Action<AndroidDialogResult> ActionComplete;

	AndroidMessage(string title, string message) { this.title = title; this.message = message; }

	public static AndroidMessage Create(string title, string message)
	{
		var dialog = new AndroidMessage(title, message);
		open.Add(dialog);
		Engine.Print("[Dialog] " + title + ": " + message.Replace("\n", " ") + " [OK]");
		return dialog;
	}

	/// <summary>Host-facing: the dialogs on screen, oldest first (the last one is on top).</summary>
	public static IReadOnlyList<AndroidMessage> Open => open;

	/// <summary>Host-facing: the user closes the dialog on top; its ActionComplete gets CLOSED. False if none is open.</summary>
	public static bool CloseOpen()
	{
		if (open.Count == 0) return false;
		var dialog = open[open.Count - 1];
		open.RemoveAt(open.Count - 1);
		Engine.Print("[Dialog] closed: " + dialog.title);
		dialog.ActionComplete?.Invoke(AndroidDialogResult.CLOSED);
		return true;
	}
}

public class AndroidSocialGate
{
	/// <summary>Opens the share sheet; packageNamePattern picks the target app by part of its package name (empty: the chooser).</summary>
	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern = "")
	{
		string image = texture == null ? "none" : texture.name;
		string target = string.IsNullOrEmpty(packageNamePattern) ? "chooser" : "app matching \"" + packageNamePattern + "\"";
		Engine.Print("[Share] " + caption + " | " + message + " | image: " + image + " | to: " + target);
	}
}

public class IOSNativePopUpManager
{
	public static void showMessage(string title, string message)
	{
		Engine.Print("[Dialog] " + title + ": " + message + " [OK]");
	}
}

namespace SA.Common.Models
{
	/// <summary>The outcome of a native call (e.g. a Twitter post).</summary>
	public class Result
	{
		public Result(bool succeeded) { IsSucceeded = succeeded; }
		public bool IsSucceeded { get; }
	}
}
