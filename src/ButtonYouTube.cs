/*
 * Opens a fixed YouTube channel address with Application.OpenURL.
 */
using UnityEngine;

public class ButtonYouTube : MonoBehaviour
{

	public ButtonYouTube ()
	{
	}

	public void OpenUrlYouTube ()
	{
		Application.OpenURL("https://www.youtube.com/channel/YOUR_CHANNEL_ID?sub_confirmation=1");
	}
	

}
