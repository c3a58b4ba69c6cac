/*
 * Singleton holding parallel fish tables: for an index i, imagesFish, cost and weight describe one
 * fish; GameController reads indices 0 to 9.
 */
using UnityEngine;

public class FishSetup : MonoBehaviour {

	private static FishSetup _instance;

	public static FishSetup Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<FishSetup> ();
				if (_instance == null)
				{
					var instanceContainer = new GameObject ("FishSetup");
					_instance = instanceContainer.AddComponent<FishSetup> ();
				}
			}

			return _instance;
		}

	}

	public Sprite[] imagesFish;
	public int[] cost;
	public float[] weight;
	public int[] size;

}
