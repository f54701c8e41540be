/*
 * Each time the panel is enabled, shows one randomly chosen tip from Tips and writes the saved
 * ReviveMushroom count after an "=" sign.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeTips : MonoBehaviour {

    public GameObject[] Tips;
    public Text lifeText;
    void OnEnable()
    {
        // The integer Random.Range excludes its upper bound, so randomNum is always a valid index.
        // An empty array simply skips the loop.
        int randomNum = Random.Range(0, Tips.Length);
        for (int i = 0; i < Tips.Length; i++)
        {
            if (i == randomNum)
            {
                Tips[i].SetActive(true);
            }
            else
            {
                Tips[i].SetActive(false);
            }
        }
        lifeText.text = "=" + PlayerPrefs.GetInt("ReviveMushroom", 0);
    }

	void Start () {
        
        
    }
	
	void Update () {
        
    }
}
