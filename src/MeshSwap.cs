using UnityEngine;

public class MeshSwap : MonoBehaviour
{
    public Mesh myMesh;
    public GameObject objMesh;
    private Mesh clonedMeshInUse;

    // Start is called before the first frame update
    void Start()
    {
        myMesh = objMesh.GetComponent<MeshFilter>().sharedMesh;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.V))
        {
            // Each V press copies the mesh read in Start, so edits to the copy leave the shared
            // mesh untouched. The copy from the previous press is released.
            Mesh clonedMesh = Instantiate(myMesh);
            Destroy(clonedMeshInUse);
            GetComponent<MeshFilter>().sharedMesh = clonedMeshInUse = clonedMesh;
        }
    }
}
