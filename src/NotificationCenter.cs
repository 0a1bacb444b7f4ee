using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Delivers a named message to every component that observes that name: the scripts talk to each
/// other through it. A post sends the message of its name, with a Notification, to each observer
/// still alive; destroyed observers are dropped.
/// </summary>
public class NotificationCenter {
	private static NotificationCenter defaultCenter;
	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>> ();

	public static NotificationCenter DefaultCenter () {
		if (defaultCenter == null) {
			defaultCenter = new NotificationCenter ();
		}
		return defaultCenter;
	}

	public void AddObserver (Component observer, string name) {
		if (!observers.ContainsKey (name)) {
			observers [name] = new List<Component> ();
		}
		observers [name].Add (observer);
	}

	public void PostNotification (Component aSender, string aName) {
		if (!observers.ContainsKey (aName)) {
			return;
		}
		observers [aName].RemoveAll (observer => observer == null);
		Notification notification = new Notification (aSender, aName);
		foreach (Component observer in observers [aName].ToArray ()) {
			observer.gameObject.SendMessage (aName, notification);
		}
	}
}
