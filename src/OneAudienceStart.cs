/*
 * On Start, hands appKey to the OneAudienceUnity on the object named "OneAudience".
 */
using UnityEngine;

public class OneAudienceStart : MonoBehaviour
{
	public string appKey = "Your-App-KEY";

	void Start()
	{
		OneAudienceUnity unit = GameObject.Find("OneAudience").GetComponent<OneAudienceUnity>();
		unit.init(appKey);
	}
}
