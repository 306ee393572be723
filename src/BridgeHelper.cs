using UnityEngine;

/// <summary>
/// The game's bridge to its Android activity, which shows the banner ad, the native quit dialog, the
/// share sheet and the store page.
/// </summary>
public class BridgeHelper {
	public static void setAdVisibility (bool isVisible, bool isTop) {
		Call ("setAdVisibility", isVisible, isTop);
	}

	/// <summary>
	/// The activity answers through UnitySendMessage: the object named objectName gets positiveMethod
	/// for Yes and negativeMethod for No.
	/// </summary>
	public static void showDialog (IDialogListener dialogListener, string objectName, string positiveMethod, string negativeMethod) {
		Call ("showDialog", objectName, positiveMethod, negativeMethod);
	}

	public static void share () {
		Call ("share");
	}

	public static void rate () {
		Call ("rate");
	}

	private static void Call (string methodName, params object[] args) {
		new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity").Call (methodName, args);
	}

	public interface IDialogListener {
		void DialogButtonClicked (int buttonIndex);
	}
}
