/*
 * Holds a notification's sender, name and optional payload; the two-argument constructor leaves
 * data null.
 */
using UnityEngine;

public class Notification{
	public Component sender;
	public string name;
	public object data;

	public Notification(Component aSender, string aName){
		this.sender = aSender;
		this.name = aName;
		this.data = null;
	}

	public Notification(Component aSender, string aName, object aData){
		this.sender = aSender;
		this.name = aName;
		this.data = aData;
	}
}
