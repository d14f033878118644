/*
 * Empty MonoBehaviour: its only method, Main, has no body.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class J_EasyButtonTemplate : MonoBehaviour {
	public virtual void Main () {}
}
