// Stand-in for the outside mesh-cutting helper that Cutter calls: splits the victim's mesh by a
// plane, caps both cut faces and returns { victim with one half, new object with the other }.
using System.Collections.Generic;
using UnityEngine;

public static class MeshCut
{
    class Side
    {
        public List<Vector3> vertices = new List<Vector3>(), normals = new List<Vector3>();
        public List<Vector2> uvs = new List<Vector2>();
        public List<List<int>> triangles = new List<List<int>>();

        public void Add(int submesh, Vector3[] p, Vector3[] n, Vector2[] uv)
        {
            while (triangles.Count <= submesh) triangles.Add(new List<int>());
            for (int i = 0; i < 3; i++)
            {
                triangles[submesh].Add(vertices.Count);
                vertices.Add(p[i]);
                normals.Add(n[i]);
                uvs.Add(uv[i]);
            }
        }

        public Mesh ToMesh(int subMeshCount)
        {
            Mesh mesh = new Mesh { vertices = vertices.ToArray(), normals = normals.ToArray(), uv = uvs.ToArray() };
            mesh.subMeshCount = subMeshCount;
            for (int s = 0; s < subMeshCount; s++) mesh.SetTriangles(s < triangles.Count ? triangles[s].ToArray() : new int[0], s);
            return mesh;
        }
    }

    public static GameObject[] Cut(GameObject victim, Vector3 anchorPoint, Vector3 normalDirection, Material capMaterial)
    {
        Transform t = victim.transform;
        Vector3 anchor = t.InverseTransformPoint(anchorPoint);
        Vector3 normal = (t.InverseTransformPoint(anchorPoint + normalDirection) - anchor).normalized;

        MeshFilter filter = victim.GetComponent<MeshFilter>();
        Mesh mesh = filter.mesh;
        Side left = new Side(), right = new Side();
        List<Vector3> cutEdges = new List<Vector3>();
        int count = mesh.subMeshCount;

        for (int s = 0; s < count; s++)
        {
            int[] tris = mesh.GetTriangles(s);
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                Vector3[] p = new Vector3[3], n = new Vector3[3];
                Vector2[] uv = new Vector2[3];
                bool[] positive = new bool[3];
                for (int k = 0; k < 3; k++)
                {
                    int index = tris[i + k];
                    p[k] = mesh.vertices[index];
                    n[k] = index < mesh.normals.Length ? mesh.normals[index] : Vector3.zero;
                    uv[k] = index < mesh.uv.Length ? mesh.uv[index] : Vector2.zero;
                    positive[k] = Vector3.Dot(normal, p[k] - anchor) >= 0;
                }
                if (positive[0] == positive[1] && positive[1] == positive[2])
                {
                    (positive[0] ? left : right).Add(s, p, n, uv);
                    continue;
                }
                // The lone vertex keeps a triangle, the other two a quad, split at the plane.
                int lone = positive[0] == positive[1] ? 2 : positive[0] == positive[2] ? 1 : 0;
                int j = (lone + 1) % 3, k2 = (lone + 2) % 3;
                float tj = Crossing(p[lone], p[j], anchor, normal), tk = Crossing(p[lone], p[k2], anchor, normal);
                Vector3 pj = Vector3.Lerp(p[lone], p[j], tj), pk = Vector3.Lerp(p[lone], p[k2], tk);
                Vector3 nj = Vector3.Lerp(n[lone], n[j], tj), nk = Vector3.Lerp(n[lone], n[k2], tk);
                Vector2 uj = uv[lone] + (uv[j] - uv[lone]) * tj, uk = uv[lone] + (uv[k2] - uv[lone]) * tk;
                Side loneSide = positive[lone] ? left : right, otherSide = positive[lone] ? right : left;
                loneSide.Add(s, new[] { p[lone], pj, pk }, new[] { n[lone], nj, nk }, new[] { uv[lone], uj, uk });
                otherSide.Add(s, new[] { pj, p[j], p[k2] }, new[] { nj, n[j], n[k2] }, new[] { uj, uv[j], uv[k2] });
                otherSide.Add(s, new[] { pj, p[k2], pk }, new[] { nj, n[k2], nk }, new[] { uj, uv[k2], uk });
                cutEdges.Add(pj);
                cutEdges.Add(pk);
            }
        }

        Cap(left, cutEdges, -normal, count);
        Cap(right, cutEdges, normal, count);

        MeshRenderer renderer = victim.GetComponent<MeshRenderer>();
        Material[] materials = new Material[count + 1];
        for (int m = 0; m < count; m++) materials[m] = m < renderer.materials.Length ? renderer.materials[m] : capMaterial;
        materials[count] = capMaterial;

        filter.mesh = left.ToMesh(count + 1);
        renderer.materials = materials;

        GameObject rightSide = new GameObject("right side");
        rightSide.transform.position = t.position;
        rightSide.transform.rotation = t.rotation;
        rightSide.transform.localScale = t.lossyScale;
        rightSide.AddComponent<MeshFilter>().mesh = right.ToMesh(count + 1);
        rightSide.AddComponent<MeshRenderer>().materials = (Material[])materials.Clone();

        return new[] { victim, rightSide };
    }

    static float Crossing(Vector3 from, Vector3 to, Vector3 anchor, Vector3 normal)
    {
        float a = Vector3.Dot(normal, from - anchor), b = Vector3.Dot(normal, to - anchor);
        return a / (a - b);
    }

    // Fans the cut edges around their centre into a face looking along facing.
    static void Cap(Side side, List<Vector3> edges, Vector3 facing, int submesh)
    {
        if (edges.Count == 0) return;
        Vector3 centre = Vector3.zero;
        foreach (Vector3 e in edges) centre += e;
        centre /= edges.Count;
        Vector3 u = Vector3.Cross(facing, Mathf.Abs(facing.y) < 0.9f ? Vector3.up : Vector3.right).normalized, v = Vector3.Cross(facing, u);
        for (int i = 0; i < edges.Count; i += 2)
        {
            Vector3 a = edges[i], b = edges[i + 1];
            if (Vector3.Dot(Vector3.Cross(a - centre, b - centre), facing) < 0)
            {
                Vector3 swap = a; a = b; b = swap;
            }
            side.Add(submesh, new[] { centre, a, b }, new[] { facing, facing, facing },
                new[] { Planar(centre, centre, u, v), Planar(a, centre, u, v), Planar(b, centre, u, v) });
        }
    }

    static Vector2 Planar(Vector3 p, Vector3 centre, Vector3 u, Vector3 v)
    {
        return new Vector2(0.5f + Vector3.Dot(p - centre, u), 0.5f + Vector3.Dot(p - centre, v));
    }
}
