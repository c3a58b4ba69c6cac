/*
 * Calls a Java manager's static init with the app key through Unity's Android bridge.
 */
using UnityEngine;

public class OneAudienceUnity : MonoBehaviour {

	public OneAudienceUnity() {}

	public void init(string appkey){
		AndroidJavaClass OneAudienceSDK = new AndroidJavaClass("com.oneaudience.unity.OneAudienceUnityManager");
		OneAudienceSDK.CallStatic("init",appkey);
	}
}
