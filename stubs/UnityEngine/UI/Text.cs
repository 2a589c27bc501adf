// Stand-in for the Unity engine's UI text: a component that holds its text; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
