// Stand-in for Unity's bridge to the phone's Java side: each call is printed and nothing is sent.
// java.io.File.exists looks at the real file and runOnUiThread runs its runnable.
using System;
using System.Linq;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		readonly string className;
		readonly string description;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			description = className + "(" + string.Join(", ", args) + ")";
		}

		AndroidJavaObject(string className, string description)
		{
			this.className = className;
			this.description = description;
		}

		public void Call(string methodName, params object[] args)
		{
			Report(methodName, args);
			if (methodName == "runOnUiThread")
				((AndroidJavaRunnable)args[0])();
		}

		public T Call<T>(string methodName, params object[] args) => Result<T>(Report(methodName, args), args);

		public T CallStatic<T>(string methodName, params object[] args) => Result<T>(Report(methodName, args), args);

		public T GetStatic<T>(string fieldName) => Result<T>(className + "." + fieldName, null);

		/// <summary>
		/// Does nothing here, unlike Unity, where Dispose releases the Java object.
		/// </summary>
		public void Dispose()
		{
		}

		public override string ToString() => description;

		string Report(string methodName, object[] args)
		{
			string call = description + "." + methodName + "(" + string.Join(", ", args.Select(a => a is AndroidJavaRunnable ? "runnable" : a)) + ")";
			Debug.Log("android: " + call);
			return call;
		}

		T Result<T>(string what, object[] args)
		{
			if (typeof(T) == typeof(string))
				return (T)(object)what;
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(what, what);
			if (typeof(T) == typeof(bool) && className == "java.io.File" && what.EndsWith(".exists()"))
				return (T)(object)System.IO.File.Exists(description.Substring(className.Length + 1).TrimEnd(')'));
			// Other types give their default here, unlike Unity, which returns the Java call's
			// result.
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, new object[0]) { }
	}
}
