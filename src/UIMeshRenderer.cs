/*
 * Draws a mesh inside a UI canvas by turning its triangles into UIVertex lists for the sibling
 * CanvasRenderer. Awake caches the renderer and the MeshFilter's shared mesh, OnEnable builds the
 * geometry through SetMesh, and OnDisable clears it.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CanvasRenderer))]
[ExecuteInEditMode]
public class UIMeshRenderer : MonoBehaviour
{
    private Mesh mesh;
    public Material material;
    private CanvasRenderer canvasRenderer;
    public float scale = 1;

    
    public void Awake()
    {
        canvasRenderer = GetComponent<CanvasRenderer>();
        // The mesh is read only here, so a MeshFilter must be present, and swapping its mesh later
        // is not drawn.
        mesh = GetComponent<MeshFilter>().sharedMesh;
    }

    public void OnEnable()
    {
        SetMesh();
    }
    
    public void OnDisable()
    {
        canvasRenderer.Clear();
    }

    public void SetMesh()
    {
        // Clearing first means the warning returns below leave the canvas empty rather than
        // showing the old mesh.
        canvasRenderer.Clear();
        if (mesh == null) {Debug.LogWarning("Mesh is null."); return;}
        if (material == null) {Debug.LogWarning("Material is null."); return;}
        var vbo = ConvertMesh();

        canvasRenderer.SetMaterial(material, null);
        canvasRenderer.SetVertices(vbo);
    }

    public List<UIVertex> ConvertMesh()
    {
        var vertices = mesh.vertices;
        var triangles = mesh.triangles;
        var normals = mesh.normals;
        var uv = mesh.uv;
        
        var outStream = new List<UIVertex>(triangles.Length);

        for (int i = 0; i < triangles.Length; ++i)
        {
            var uiv = new UIVertex();
            var index = triangles[i];
            
            // Centers on the bounds and scales: vertex (2,0,0), center (1,0,0), scale 10 gives
            // (10,0,0). The uv and normals arrays need an entry for every vertex.
            uiv.position = (vertices[index] - mesh.bounds.center) * scale;
            uiv.uv0 = uv[index];
            uiv.normal = normals[index];          
            
            outStream.Add(uiv);
            
            // The first corner of each triangle is added twice, so 6 indices yield 8 vertices,
            // four per triangle.
            if (i % 3 == 0)
            {
                outStream.Add(uiv);
            }
        }


        return outStream;
    }
}
