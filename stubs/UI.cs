// Stand-in for Unity's UI (UnityEngine.UI): the Text component, holding the text it shows.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
