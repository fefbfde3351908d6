using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Track marks of one wheel: a strip mesh through the sections added along the way, each section
/// fading out after its own time.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class TrailController : MonoBehaviour
{
    private class Section
    {
        public Vector3 left;
        public Vector3 right;
        public float endTime;
    }

    private List<Section> mSections = new List<Section>();
    private Mesh mMesh;

    void Awake()
    {
        MeshFilter filter = GetComponent<MeshFilter>();
        if (filter == null)
        {
            filter = gameObject.AddComponent<MeshFilter>();
        }
        mMesh = new Mesh();
        mMesh.MarkDynamic();
        filter.mesh = mMesh;
    }

    /// <summary>
    /// Adds the section between two world points; it lasts time seconds.
    /// </summary>
    public void AddTrailSection(Vector3 left, Vector3 right, float time)
    {
        Section section = new Section();
        section.left = left;
        section.right = right;
        section.endTime = Time.time + time;
        mSections.Add(section);
    }

    /// <summary>
    /// Drops the sections whose time is over, and rebuilds the mesh when asked to or when
    /// sections were dropped.
    /// </summary>
    public void UpdateTrail(bool rebuild)
    {
        if (RemoveOldSections() || rebuild)
        {
            BuildMesh();
        }
    }

    public void UpdateTrailTime()
    {
        UpdateTrail(false);
    }

    public void ClearTrail()
    {
        mSections.Clear();
        BuildMesh();
    }

    private bool RemoveOldSections()
    {
        int count = mSections.Count;
        mSections.RemoveAll(s => s.endTime <= Time.time);
        return mSections.Count != count;
    }

    /// <summary>
    /// Two vertices per section and two triangles between neighbouring sections; the mesh lives at
    /// the origin, so vertices are world points.
    /// </summary>
    private void BuildMesh()
    {
        if (mMesh == null)
        {
            return;
        }
        mMesh.Clear();
        int count = mSections.Count;
        if (count < 2)
        {
            return;
        }
        Vector3[] vertices = new Vector3[count * 2];
        Vector2[] uvs = new Vector2[count * 2];
        int[] triangles = new int[(count - 1) * 6];
        for (int i = 0; i < count; i++)
        {
            vertices[i * 2] = mSections[i].left;
            vertices[i * 2 + 1] = mSections[i].right;
            float v = (float)i / (count - 1);
            uvs[i * 2] = new Vector2(0f, v);
            uvs[i * 2 + 1] = new Vector2(1f, v);
            if (i > 0)
            {
                int t = (i - 1) * 6;
                int b = (i - 1) * 2;
                triangles[t] = b;
                triangles[t + 1] = b + 2;
                triangles[t + 2] = b + 1;
                triangles[t + 3] = b + 1;
                triangles[t + 4] = b + 2;
                triangles[t + 5] = b + 3;
            }
        }
        mMesh.vertices = vertices;
        mMesh.uv = uvs;
        mMesh.triangles = triangles;
    }
}
