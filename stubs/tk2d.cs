// Stand-in for 2D Toolkit (tk2dBaseSprite, tk2dSprite, tk2dTextMesh), not its code: keeps the values set.
// Build and Commit rebuild the mesh, which here is the copy of the values that a screen would show.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour {
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public string spriteName;
	public Color meshColor = Color.white;
	public Vector3 meshScale = Vector3.one;

	public void SetSprite(string name) { spriteName = name; }
	public void Build() { meshColor = color; meshScale = scale; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public string meshText = "";

	public void Commit() { meshText = text; }
}
