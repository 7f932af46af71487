// Stand-in for the Soomla Profile plug-in (a sign-in service): local sign-in, an invite dialog answered by the start, shares printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Profile
{
	public sealed class Provider
	{
		public static readonly Provider FACEBOOK = new Provider("facebook");
		readonly string name;
		Provider(string name) { this.name = name; }
		public override string ToString() => name;
	}

	public static class ProfileEvents
	{
		public static Action<Provider, string, List<string>, string> OnInviteFinished = delegate { };
	}

	public static class SoomlaProfile
	{
		static readonly HashSet<Provider> loggedIn = new HashSet<Provider>();
		static int requests;
		/// <summary>The open invite dialog, waiting for the friends the person picks.</summary>
		public static Provider pendingInvite;

		public static void Initialize() => Engine.Print("profile: initialized");
		public static bool IsLoggedIn(Provider provider) => loggedIn.Contains(provider);
		public static void Login(Provider provider)
		{
			loggedIn.Add(provider);
			Engine.Print("profile: signed in to " + provider);
		}
		public static void Invite(Provider provider, string inviteMessage, string dialogTitle)
		{
			pendingInvite = provider;
			Engine.Print("profile: invite dialog '" + dialogTitle + "': " + inviteMessage);
		}
		/// <summary>The person's answer to the open invite dialog.</summary>
		public static void AnswerInvite(params string[] friendIds)
		{
			if (pendingInvite == null) { Engine.Print("profile: no invite dialog is open"); return; }
			var provider = pendingInvite;
			pendingInvite = null;
			ProfileEvents.OnInviteFinished(provider, "request" + ++requests, new List<string>(friendIds), "");
		}
		public static void MultiShare(string text, string imageFilePath) => Engine.Print("share: " + text + " [" + imageFilePath + "]");
	}
}
