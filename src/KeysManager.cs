/*
 * Holds the keys of the current scene as a singleton: keysNames records the names of collected
 * keys, and keyNum is the count shown by GameUImanager. Awake loads the names stored in
 * GameManager.KeysNamesList, and Start hides child keys with those names so collected keys do not
 * come back. SaveKeyData copies the names back to that store, and RemoveKeyData clears both lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class KeysManager : MonoBehaviour
{

	public static KeysManager instance;

	[HideInInspector]
	public int keyNum;
	[HideInInspector]
	public List<string> keysNames = new List<string> ();

	void Awake ()
	{
		instance = this;

		if (GameManager.Instance.KeysNamesList.Count > 0) {
			foreach (string s in GameManager.Instance.KeysNamesList) {
				keysNames.Add (s);
			}
			keyNum = GameManager.Instance.KeysNamesList.Count;
		}

	}

	// Use this for initialization
	void Start ()
	{
		if (transform.childCount > 0) {
			foreach (Transform t in transform) {
				if (keysNames.Count > 0) {
					foreach (string keyName in keysNames) {			
						if (t.gameObject.name.Equals (keyName)) {
							t.gameObject.SetActive (false);
						}
					}
				}
			}
		}

		GameUImanager.instance.KeysShowManager (keyNum);

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void GetKey (GameObject obj)
	{
		keysNames.Add (obj.name);
		keyNum++;
		GameUImanager.instance.KeysShowManager (keyNum);
	}

	public void UseKey ()
	{
		// There is no lower bound here; Door calls this only while keyNum is above 0.
		keyNum--;
		GameUImanager.instance.KeysShowManager (keyNum);

	}

	public void SaveKeyData ()
	{
		if (keysNames.Count > 0) {
			foreach (string key in keysNames) {

				// Skips names that are already stored, so repeated saves add no duplicates.
				if (!GameManager.Instance.KeysNamesList.Contains (key)) {
					GameManager.Instance.KeysNamesList.Add (key);
				}

			}
		}

	}

	public void RemoveKeyData ()
	{
		GameManager.Instance.KeysNamesList.Clear ();
		keysNames.Clear ();
	}
}
