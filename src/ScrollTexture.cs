using UnityEngine;

/// <summary>
/// Scrolls the texture offset of one material slot chosen by TextureIndex.
/// </summary>
public class ScrollTexture : MonoBehaviour {
	public Vector2 Scroll;
	Renderer r;
	public int TextureIndex;

	// Use this for initialization
	void Start () {
		r = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// TextureIndex must be within the renderer's material count.
		r.materials[TextureIndex].mainTextureOffset += Scroll * Time.deltaTime;
	}
}
