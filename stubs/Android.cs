// Stand-in for the game's Android side (its activity, the banner ads, the quit dialog, the share sheet
// and the store page), reached as the engine reaches Android. It records and prints each call and
// contacts no ad network or store; UnityPlayer.UnitySendMessage is how the activity answers.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject {
		/// <summary>Each call to the activity, in order, with its arguments.</summary>
		public static List<(string method, object[] args)> calls = new List<(string, object[])> ();

		public void Call (string methodName, params object[] args) {
			calls.Add ((methodName, args));
			Console.WriteLine ("activity: " + methodName + "(" + string.Join (", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) {
		}

		public T GetStatic<T> (string fieldName) where T : new() {
			return new T ();
		}
	}

	public static class UnityPlayer {
		public static void UnitySendMessage (string objectName, string methodName, string message) {
			GameObject.Find (objectName)?.SendMessage (methodName, message);
		}
	}
}
