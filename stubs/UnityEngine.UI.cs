// Stand-in for Unity's UI module (UnityEngine.UI): the fields that src/ reads and writes, and the
// On Click list that a Button runs when the host taps it.
using System;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent
		{
			Action calls;

			public void AddListener (Action call)
			{
				calls += call;
			}

			public void Invoke ()
			{
				if (calls != null) {
					calls ();
				}
			}
		}
	}
}
