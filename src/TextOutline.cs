using UnityEngine;


public class TextOutline : MonoBehaviour {
	
	private TextMesh textMesh; // this textmesh
	public float pixelSize = 1f; // width of desired outline, in pixels
	public Color outlineColor = Color.black; // color of the outline
	
	void Start() {
		textMesh = GetComponent<TextMesh>();
		
		MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
		
		// Create 8 copes of this textmesh to emulate an outline
		for(int i = 0; i < 8; i++) {
			// One child per GetOffset direction. LateUpdate treats every child as an outline copy,
			// so each child must carry a TextMesh.
			GameObject o = new GameObject("outline", new System.Type[] {typeof(TextMesh)});
			o.transform.parent = transform;
			o.transform.localScale = new Vector3(1f,1f,1f);
			MeshRenderer mr = o.GetComponent<MeshRenderer>();
			// Each copy gets its own material cloned from the source renderer's material.
			mr.material = new Material(meshRenderer.material);
			mr.castShadows = false;
			mr.receiveShadows = false;
		}
		
	}
	
	/// <summary>
	/// Runs after Update, so the copies pick up this frame's text and position changes.
	/// </summary>
	void LateUpdate() {
		Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
		
		// Outline alpha follows the text's alpha, so fading the text fades the outline too.
		outlineColor.a = textMesh.color.a;
		
		for(int i = 0; i < transform.childCount; i++) {
			
			TextMesh tm = transform.GetChild(i).GetComponent<TextMesh>();
			
			// copy text properties from the source textmesh
			tm.color = outlineColor;
			tm.text = textMesh.text;
			tm.alignment = textMesh.alignment;
			tm.anchor = textMesh.anchor;
			tm.characterSize = textMesh.characterSize;
			tm.font = textMesh.font;
			tm.fontSize = textMesh.fontSize;
			tm.fontStyle = textMesh.fontStyle;
			tm.richText = textMesh.richText;
			tm.tabSize = textMesh.tabSize;
			tm.lineSpacing = textMesh.lineSpacing;
			tm.offsetZ = textMesh.offsetZ;
			
			// compute offset for this outline copy in screen coordinates:
			Vector3 offset = GetOffset(i) * pixelSize;
			
			// convert to world space and apply to transform
			Vector3 worldPos = Camera.main.ScreenToWorldPoint(screenPos + offset);
			tm.transform.position = worldPos;
		}
	}
	
	Vector3 GetOffset(int i) {
		// Eight neighbour directions, clockwise starting straight up.
		switch(i % 8) {
		case 0:
			return new Vector3(0,1,0);
		case 1:
			return new Vector3(1,1,0);
		case 2:
			return new Vector3(1,0,0);
		case 3:
			return new Vector3(1,-1,0);
		case 4:
			return new Vector3(0,-1,0);
		case 5:
			return new Vector3(-1,-1,0);
		case 6:
			return new Vector3(-1,0,0);
		case 7:
			return new Vector3(-1,1,0);
		}
		return Vector3.zero;
	}
}
