/*
 * Builds a new child object holding a flat width × height quad. The quad's lower-left corner sits
 * at the child's origin, it faces -Z, and its UVs span the whole texture.
 */
using UnityEngine;

/// <summary>
/// Component for billboards in level.
/// </summary>
[ExecuteInEditMode]
public class Billboard : MonoBehaviour
{
	/// <summary>
	/// Width.
	/// </summary>
	[SerializeField]
	private float width = 1;

	/// <summary>
	/// Height.
	/// </summary>
	[SerializeField]
	private float height = 1;
	
	/// <summary>
	/// Create plane.
	/// </summary>
	private void CreateBillBoardInChindren()
	{
		var plane = new GameObject(gameObject.name);
		plane.transform.SetParent(transform);
		var filter = plane.AddComponent<MeshFilter>();
		var mesh = new Mesh();
		filter.mesh = mesh;
		Vector3[] vertices = new Vector3[4];
		vertices[0] = new Vector3(0, 0, 0);
		vertices[1] = new Vector3(width, 0, 0);
		vertices[2] = new Vector3(0, height, 0);
		vertices[3] = new Vector3(width, height, 0);
		mesh.vertices = vertices;

		int[] tri = new int[6];

		// Both triangles, (0,2,1) and (2,3,1), wind clockwise when seen from -Z. That makes -Z the
		// visible side, matching the normals set below.
		tri[0] = 0;
		tri[1] = 2;
		tri[2] = 1;

		tri[3] = 2;
		tri[4] = 3;
		tri[5] = 1;

		mesh.triangles = tri;

		Vector3[] normals = new Vector3[4];

		normals[0] = -Vector3.forward;
		normals[1] = -Vector3.forward;
		normals[2] = -Vector3.forward;
		normals[3] = -Vector3.forward;

		mesh.normals = normals;

		// UVs follow the vertex order, so the texture is mapped once across the quad whatever its
		// width and height.
		Vector2[] uv = new Vector2[4];

		uv[0] = new Vector2(0, 0);
		uv[1] = new Vector2(1, 0);
		uv[2] = new Vector2(0, 1);
		uv[3] = new Vector2(1, 1);

		mesh.uv = uv;
		plane.AddComponent<MeshRenderer>();
	}
}
