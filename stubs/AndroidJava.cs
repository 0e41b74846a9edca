// Stand-in for the Android bridge of the Unity engine (AndroidJavaClass, AndroidJavaObject) and the
// phone's share sheet, written from the calls in src/ScreenShot.cs. No Java runs: each object keeps
// what is set on it, static fields answer with their own names, and startActivity on the current
// activity prints the share sheet: its title, type, text and stream. While a test sets
// rejectFileUris, it throws on a file:// stream, as recent Android versions do.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public readonly string className;
		public readonly object[] arguments;
		public string action, type;
		public readonly Dictionary<string, object> extras = new Dictionary<string, object>();
		public static bool rejectFileUris;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			arguments = args;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			switch (methodName)
			{
				case "setAction": action = (string)args[0]; break;
				case "setType": type = (string)args[0]; break;
				case "putExtra": extras[(string)args[0]] = args[1]; break;
				default: throw new NotSupportedException(className + "." + methodName);
			}
			return (T)(object)this;
		}

		public void Call(string methodName, params object[] args)
		{
			if (methodName != "startActivity")
				throw new NotSupportedException(className + "." + methodName);
			AndroidJavaObject chooser = (AndroidJavaObject)args[0];
			AndroidJavaObject intent = (AndroidJavaObject)chooser.arguments[0];
			if (rejectFileUris && Describe(intent.extras["EXTRA_STREAM"]).StartsWith("file://"))
				throw new InvalidOperationException("file URI exposed beyond the app");
			Console.WriteLine("Share sheet: " + chooser.arguments[1] + " | type " + intent.type
				+ string.Concat(intent.extras.Select(e => " | " + e.Key + " " + Describe(e.Value))));
		}

		static string Describe(object value)
		{
			return value is AndroidJavaObject o ? string.Join(" ", o.arguments) : value.ToString();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			object value = fieldName == "currentActivity" ? new AndroidJavaObject("activity") : (object)fieldName;
			return (T)value;
		}

		/// <summary>parse and createChooser make an object holding their arguments.</summary>
		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)(object)new AndroidJavaObject(className + "." + methodName, args);
		}
	}
}
