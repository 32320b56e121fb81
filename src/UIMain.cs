using UnityEngine;

public class UIMain : MonoBehaviour {

	public GameObject pnlMain,pnlStore;

	// Use this for initialization
	void Start () {

        // Utility.instance creates the Music prefab if none exists; loadStore opens the store
        // panel instead of the main one.
        if (Utility.instance.loadStore) {
			pnlMain.SetActive(false);
			pnlStore.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
