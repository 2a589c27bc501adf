// Stand-in for the Facebook SDK: FB hands its calls to the IFacebook that the loader gives it once it starts.
using System;
using Facebook;
using UnityEngine;

public static class FB
{
	static IFacebook facebook;
	static Action onInitComplete;

	/// <summary>Adds the loader; onInitComplete is called once it has handed over its IFacebook.</summary>
	public static void Init(Action onInitComplete, Action<bool> onHideUnity = null)
	{
		FB.onInitComplete = onInitComplete;
		facebook = null;
		FBComponentFactory.GetComponent<IOSFacebookLoader>(FBComponentFactory.IfNotExist.AddNew);
	}

	public static bool IsLoggedIn => facebook != null && facebook.IsLoggedIn;
	public static void Login(string scope, Action callback) => facebook?.Login(scope, callback);
	public static void Logout() => facebook?.Logout();

	public static void Feed(string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "")
	{
		facebook?.Feed(link, linkName, linkCaption, linkDescription, picture);
	}

	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }

		void Start()
		{
			facebook = fb;
			onInitComplete?.Invoke();
		}
	}
}
