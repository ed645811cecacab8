// Part of the stand-in for the Unity engine: plain meshes, renderers, cameras, lights, assets and sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Holds plain data for meshes, renderers, lights, assets and audio, with only the geometry
    /// that the physics and camera code use: combined and transformed vertices, world bounds, and a
    /// fixed projection between screen and world.
    /// </summary>
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];

        public Bounds bounds { get { return Bounds.Around(vertices); } }

        public void CombineMeshes(CombineInstance[] combine)
        {
            List<Vector3> v = new List<Vector3>();
            List<int> t = new List<int>();
            foreach (CombineInstance c in combine)
            {
                t.AddRange(c.mesh.triangles.Select(i => i + v.Count));
                v.AddRange(c.mesh.vertices.Select(c.transform.MultiplyPoint3x4));
            }
            vertices = v.ToArray();
            triangles = t.ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;

        // The world box around the mesh of the MeshFilter on the same object.
        public Bounds bounds { get { return Bounds.Around(GetComponent<MeshFilter>().mesh.vertices.Select(transform.TransformPoint)); } }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;

        public void SetTextureOffset(string name, Vector2 value)
        {
            // Other texture names are ignored here; Unity stores an offset for each texture
            // property.
            if (name == "_MainTex") { mainTextureOffset = value; }
        }
    }

    // A 60 degree perspective view of an 800 by 600 screen.
    public class Camera : Behaviour
    {
        public Color backgroundColor;
        static readonly float tan = (float)Math.Tan(Math.PI / 6), aspect = 800f / 600f;

        public static Camera main
        {
            get { return Scene.Live<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(transform.position, transform.rotation * new Vector3((p.x / 400 - 1) * tan * aspect, (p.y / 300 - 1) * tan, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            return new Vector3((l.x / l.z / (tan * aspect) + 1) * 400, (l.y / l.z / tan + 1) * 300, l.z);
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            if (cam == null) { return true; }
            Ray r = cam.ScreenPointToRay(worldPoint);
            Vector3 n = rect.forward;
            float d = Vector3.Dot(r.direction, n);
            if (Math.Abs(d) < 1e-6f) { return false; }
            worldPoint = r.origin + r.direction * (Vector3.Dot(rect.position - r.origin, n) / d);
            return true;
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
    }

    public static class RenderSettings
    {
        public static Color ambientSkyColor, ambientEquatorColor, ambientGroundColor, fogColor;
    }

    public class Texture : Object { }

    public class Font : Object { }

    public class TextAsset : Object
    {
        public string text;

        public TextAsset(string text) { this.text = text; }
    }

    public class Animator : Behaviour
    {
        // The triggers given, for the host.
        public List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            // Only records the name; no state machine runs, unlike Unity's Animator.
            triggers.Add(name);
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, time;
        bool playing, paused;

        // Each clip this source started, for the host.
        public List<AudioClip> started = new List<AudioClip>();

        public void Play()
        {
            if (clip == null) { return; }
            if (!paused) { time = 0; }
            playing = true;
            paused = false;
            started.Add(clip);
        }

        public void Pause()
        {
            paused = playing;
            playing = false;
        }

        public void Stop()
        {
            playing = paused = false;
            time = 0;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            // Only records the clip; volumeScale is ignored and nothing plays, unlike Unity.
            if (clip != null) { started.Add(clip); }
        }

        internal void Advance(float seconds)
        {
            if (playing && (time += seconds) >= clip.length) { Stop(); }
        }
    }
}
