// Stand-in of the Unity engine's API, written for this project: the bridge to the Android activity.
// The activity (ads, store and rating pages, vibration) is an outside host: this stand-in prints
// each call and does nothing else. Nothing is ever bought.
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }

		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)new AndroidJavaObject(fieldName);
		}

		public void Call(string methodName, params object[] args)
		{
			Engine.Log("[" + className + "] " + methodName + "(" + string.Join(", ", args.Select(a => a.ToString())) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class iPhoneUtils
	{
		public static void Vibrate() { Engine.Log("[iPhoneUtils] Vibrate()"); }
	}
}
