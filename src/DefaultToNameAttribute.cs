/*
 * Declares a Unity property attribute that takes no arguments and stores no data.
 */
using UnityEngine;

public class DefaultToNameAttribute : PropertyAttribute {
	public DefaultToNameAttribute() {
	}
}
