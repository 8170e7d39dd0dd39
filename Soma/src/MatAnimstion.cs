using UnityEngine;

public class MatAnimstion : MonoBehaviour {
    Renderer renderer;
    public Vector2 matspeed = Vector2.zero;
	// Use this for initialization
	void Start () {
        renderer = GetComponent<Renderer>();
    }
	
	// Update is called once per frame
	void Update () {
        // The offset grows with time, scrolling by matspeed UV units per second on this renderer's
        // own material copy.
        renderer.material.SetTextureOffset("_MainTex",matspeed*Time.time);
	}
}
