// Stand-in for Unity's Android Java bridge (AndroidJavaObject, AndroidJavaClass): there is no
// Android runtime here, so each call is written to the log and returns the type's default.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject (string className, params object[] args)
		{
			this.className = className;
			Log ("new", args);
		}

		void Log (string member, object[] args)
		{
			Debug.Log ("Android " + className + "." + member + "(" + string.Join (", ", args) + ")");
		}

		public T Call<T> (string methodName, params object[] args)
		{
			Log (methodName, args);
			return default(T);
		}

		public void CallStatic (string methodName, params object[] args)
		{
			Log (methodName, args);
		}

		public T CallStatic<T> (string methodName, params object[] args)
		{
			Log (methodName, args);
			return default(T);
		}

		public T GetStatic<T> (string fieldName)
		{
			Log (fieldName, new object[0]);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className)
		{
		}
	}
}
