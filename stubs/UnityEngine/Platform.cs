// Stand-in for the Unity engine's platform bridges: Android's Java bridge and Social (Game Center).
// There is no Android here: java/util/Locale answers the process's language, and every other call
// is logged. There is no Game Center: a sign-in always fails.
using System;
using System.Globalization;

namespace UnityEngine {
	public class AndroidJavaObject {
		const string Locale = "java/util/Locale";
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
			if (!(this is AndroidJavaClass)) Log("new", args);
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			if (className == Locale && methodName == "getDefault") return (T)(object)new AndroidJavaObject(Locale);
			Log(methodName, args);
			return default(T);
		}

		public T Call<T>(string methodName, params object[] args) {
			if (className == Locale && methodName == "getLanguage") return (T)(object)CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			Log(methodName, args);
			return default(T);
		}

		public void Call(string methodName, params object[] args) { Log(methodName, args); }

		public T GetStatic<T>(string fieldName) {
			Log(fieldName, new object[0]);
			return default(T);
		}

		void Log(string member, object[] args) {
			if (className != Locale) Debug.Log("Android: " + className + "." + member + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {}
	}

	public static class Social {
		public static readonly LocalUser localUser = new LocalUser();
	}

	public class LocalUser {
		public void Authenticate(Action<bool> callback) { callback(false); }
	}
}
