// Stand-in for the LANRIDOR Flurry analytics plugin: no analytics service here, so each event is
// written to the log. A singleton in the same form as the others in src/.
using UnityEngine;

public class LANRIDORFlurry : MonoBehaviour
{
	private static LANRIDORFlurry _instance;

	public static LANRIDORFlurry Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<LANRIDORFlurry> ();
				if (_instance == null)
				{
					var instanceContainer = new GameObject ("LANRIDORFlurry");
					_instance = instanceContainer.AddComponent<LANRIDORFlurry> ();
				}
			}

			return _instance;
		}
	}

	public void pSetEventStr (string eventName)
	{
		Debug.Log ("Flurry event: " + eventName);
	}
}
