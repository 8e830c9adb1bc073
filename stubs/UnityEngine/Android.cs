// Stand-in for Unity's bridge to Java on Android. There is no phone here: a call on the activity behind
// "com.unity3d.player.UnityPlayer" prints one line, e.g. "android: callShowBannerAd(True)". It shows no ad and
// decides nothing.
using System;

namespace UnityEngine;

public class AndroidJavaObject : IDisposable {
	public T GetStatic<T>(string fieldName) {
		return (T)(object)new AndroidJavaObject();
	}

	public void CallStatic(string methodName, params object[] args) {
		// Prints the call instead of running it; Unity calls the Java static method.
		Console.WriteLine("android: " + methodName + "(" + string.Join(", ", args) + ")");
	}

	public void Dispose() {
	}
}

public class AndroidJavaClass : AndroidJavaObject {
	public AndroidJavaClass(string className) {
	}
}
