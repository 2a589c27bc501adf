// Stand-in for the Facebook SDK: the phone's Facebook signs a local user in with no network and prints
// the posts it would make.
using System;
using UnityEngine;

namespace Facebook
{
	public interface IFacebook
	{
		bool IsLoggedIn { get; }
		void Login(string scope, Action callback);
		void Logout();
		void Feed(string link, string linkName, string linkCaption, string linkDescription, string picture);
	}

	public class IOSFacebook : MonoBehaviour, IFacebook
	{
		public bool IsLoggedIn { get; private set; }

		public void Login(string scope, Action callback)
		{
			IsLoggedIn = true;
			Debug.Log("facebook: logged in");
			callback?.Invoke();
		}

		public void Logout()
		{
			IsLoggedIn = false;
			Debug.Log("facebook: logged out");
		}

		public void Feed(string link, string linkName, string linkCaption, string linkDescription, string picture)
		{
			Debug.Log("facebook post: " + string.Join(" | ", link, linkName, linkCaption, linkDescription, picture));
		}
	}

	/// <summary>Finds or adds components on one shared SDK object.</summary>
	public static class FBComponentFactory
	{
		public enum IfNotExist
		{
			AddNew
		}

		static GameObject sdk;

		public static T GetComponent<T>(IfNotExist ifNotExist) where T : MonoBehaviour
		{
			if (sdk == null)
			{
				sdk = new GameObject("Facebook SDK");
			}
			T component = sdk.GetComponent<T>();
			return component == null ? sdk.AddComponent<T>() : component;
		}
	}
}
