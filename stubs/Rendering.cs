// Stand-in for the engine's look: meshes, renderers, textures, sprites, particles, animators and
// gizmos. Nothing is drawn; what a script sets is kept so that a run can read it back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PrimitiveType { Cube }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        List<int[]> subMeshes = new List<int[]> { new int[0] };

        public int subMeshCount
        {
            get { return subMeshes.Count; }
            set { while (subMeshes.Count < value) subMeshes.Add(new int[0]); if (subMeshes.Count > value) subMeshes.RemoveRange(value, subMeshes.Count - value); }
        }

        public int[] triangles
        {
            get { List<int> all = new List<int>(); foreach (int[] s in subMeshes) all.AddRange(s); return all.ToArray(); }
            set { subMeshes = new List<int[]> { value }; }
        }

        public int[] GetTriangles(int submesh) { return subMeshes[submesh]; }
        public void SetTriangles(int[] triangles, int submesh) { subMeshes[submesh] = triangles; }

        public Bounds bounds
        {
            get
            {
                if (vertices.Length == 0) return new Bounds();
                Vector3 min = vertices[0], max = vertices[0];
                foreach (Vector3 v in vertices)
                {
                    min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                    max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        // A unit cube about the origin, each face with its own vertices and outward normals.
        internal static Mesh Cube()
        {
            List<Vector3> v = new List<Vector3>(), n = new List<Vector3>();
            List<Vector2> uv = new List<Vector2>();
            List<int> tris = new List<int>();
            Vector3[] axes = { Vector3.right, Vector3.up, Vector3.forward };
            for (int face = 0; face < 6; face++)
            {
                Vector3 normal = axes[face % 3] * (face < 3 ? 1 : -1);
                Vector3 a = axes[(face + 1) % 3], b = Vector3.Cross(normal, a);
                int start = v.Count;
                for (int corner = 0; corner < 4; corner++)
                {
                    float s = corner == 1 || corner == 2 ? 0.5f : -0.5f, t = corner >= 2 ? 0.5f : -0.5f;
                    v.Add(normal * 0.5f + a * s + b * t);
                    n.Add(normal);
                    uv.Add(new Vector2(s + 0.5f, t + 0.5f));
                }
                tris.AddRange(new[] { start, start + 1, start + 2, start, start + 2, start + 3 });
            }
            return new Mesh { vertices = v.ToArray(), normals = n.ToArray(), uv = uv.ToArray(), triangles = tris.ToArray() };
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];

        public Material material
        {
            get { return materials.Length > 0 ? materials[0] : null; }
            set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; }
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public readonly int width, height;
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        // Coordinates outside the texture are clamped to its edge.
        public Color GetPixel(int x, int y)
        {
            return pixels[Math.Max(0, Math.Min(height - 1, y)) * width + Math.Max(0, Math.Min(width - 1, x))];
        }

        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
    }

    public class Sprite : Object { }

    public class ParticleSystem : Component
    {
        public struct EmitParams
        {
            public Color32 startColor;
        }

        public int particleCount;
        public EmitParams lastEmit;

        public void Emit(EmitParams emitParams, int count)
        {
            // Particles never expire in this stub, so the count only grows with each Emit. In
            // Unity, particles die at the end of their lifetime and the count falls.
            particleCount += count;
            lastEmit = emitParams;
        }
    }

    public class Animator : Behaviour
    {
        public string playing;

        /// <summary>
        /// Only the name is recorded and no state machine runs. Unity looks the state up in the
        /// controller and starts playing it.
        /// </summary>
        public void Play(string stateName) { playing = stateName; }
    }

    // Editor only: drawing does nothing here.
    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
