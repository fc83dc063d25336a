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
        foreach (Vector3 v in verts)
        {
            vertPos = transform.TransformPoint(v);
            GameObject aux = new GameObject("vertexHandle");
            aux.transform.position = vertPos;
            aux.transform.parent = transform;
            aux.tag = "vertexHandle";
        }
    }
    void OnDisable()
    {
        GetComponent<MeshCollider>().sharedMesh = mesh;
        //Destroy All Handle Vertices
        handles = GameObject.FindGameObjectsWithTag("vertexHandle");
        foreach (GameObject h in handles)
        {
            DestroyImmediate(h);
        }

    }

    void Update()
    {
        handles = GameObject.FindGameObjectsWithTag("vertexHandle");
        for (int i = 0; i < verts.Length; i++)
        {
            verts[i] = handles[i].transform.localPosition;
        }

        mesh.vertices = verts;
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
    }
}
