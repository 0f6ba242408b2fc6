// Part of the plain stand-in for the Unity engine: the one uGUI component the scripts reference
// (UnityEngine.UI.Image, used for its gameObject only). Nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : Behaviour { }
}
