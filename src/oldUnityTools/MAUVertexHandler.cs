/*
 * In edit mode, creates one child handle object per vertex of the mesh filter's shared mesh, then
 * writes the handles' local positions back into the mesh every frame, so moving a handle reshapes
 * the mesh. Disabling gives the mesh to the collider and destroys the handles.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MAUVertexHandler : MonoBehaviour {
    private Mesh mesh;
    private Vector3[] verts;
    private Vector3 vertPos;
    private GameObject[] handles;


    void OnEnable()
    {
        mesh = GetComponent<MeshFilter>().sharedMesh;
        verts = mesh.vertices;
        handles = new GameObject[verts.Length];
        int n = 0;
        foreach (Vector3 v in verts)
        {
            vertPos = transform.TransformPoint(v);
            GameObject aux = new GameObject("vertexHandle");
            aux.transform.position = vertPos;
            // Parenting after placing keeps the world position, so the handle's localPosition
            // equals the vertex v that Update reads back.
            aux.transform.parent = transform;
            aux.tag = "vertexHandle";
            handles[n++] = aux;
        }
    }
    void OnDisable()
    {
        GetComponent<MeshCollider>().sharedMesh = mesh;
        //Destroy This Object's Handle Vertices
        foreach (GameObject h in handles)
        {
            DestroyImmediate(h);
        }

    }

    void Update()
    {
        for (int i = 0; i < verts.Length; i++)
        {
            verts[i] = handles[i].transform.localPosition;
        }

        mesh.vertices = verts;
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
    }
}
