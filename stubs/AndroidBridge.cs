// Stand-in for Unity's Android bridge (AndroidJNI, AndroidJavaObject, AndroidJavaClass), which is not
// rebuilt: a Java object is a C# object, and Call reaches its method of that name.
namespace UnityEngine
{
	public static class AndroidJNI
	{
		public static int AttachCurrentThread()
		{
			return 0;
		}
	}

	public class AndroidJavaObject
	{
		public void Call(string methodName, params object[] args)
		{
			Call<object>(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)GetType().GetMethod(methodName).Invoke(this, args);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		/// <summary>
		/// Hands out the game's Android activity as UnityPlayer.currentActivity; nothing else.
		/// </summary>
		public T GetStatic<T>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (T)(object)AndroidActivity.current;
			return default(T);
		}
	}
}
