/*
 * Returns the shared component, finding the GameObject named after the type's full name or
 * creating it with the component attached.
 */
using UnityEngine;
using System;

class UnitySharedObject : MonoBehaviour
{
	public static UnitySharedObject GetSharedObject()
	{
		GameObject obj = GameObject.Find(typeof(UnitySharedObject).FullName);
		if (null == obj) {
			obj = new GameObject(typeof(UnitySharedObject).FullName, new Type[] {typeof(UnitySharedObject)});
		}
		return obj.GetComponent<UnitySharedObject>();
	}
}
