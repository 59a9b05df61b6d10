// Stand-in for Pushwoosh's Android notifications (the device's notifications): a scheduled reminder prints one line.
using System;

public class PushNotificationsAndroid
{
	public void scheduleLocalNotification (string message, int seconds) {
		Console.WriteLine("Local notification \"" + message + "\" in " + seconds + " s");
	}
}
