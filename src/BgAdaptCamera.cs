using UnityEngine;

public class BgAdaptCamera : MonoBehaviour
{
    private GameObject canvas;

	// Use this for initialization
	void Awake () {
	
	}
    void OnEnable()
    {
        
    }
	/// <summary>
	/// Sizes the sprite to the canvas in world units. This needs an object tagged "Canvas" and a
	/// sprite draw mode of Sliced or Tiled.
	/// </summary>
	void Start () {
        canvas = GameObject.FindGameObjectWithTag("Canvas");

        this.GetComponent<SpriteRenderer>().size = new Vector2(canvas.GetComponent<RectTransform>().rect.width, canvas.GetComponent<RectTransform>().rect.height) * canvas.GetComponent<RectTransform>().localScale.x;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
