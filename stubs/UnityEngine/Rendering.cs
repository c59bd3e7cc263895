// Stand-in for the Unity engine: meshes, renderers, materials and textures, which hold their values
// and draw nothing. Missing art is a blank placeholder.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Cubemap : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class Mesh : Object
    {
        public Bounds bounds;
    }

    public class Material : Object
    {
        public Color color = new Color(1f, 1f, 1f);
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material()
        {
        }

        public Material(Material source)
        {
            color = source.color;
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public void SetTexture(string name, Texture value) { textures[name] = value; }
        public Texture GetTexture(string name) { return textures.ContainsKey(name) ? textures[name] : null; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial = new Material();
        private bool isInstanced;

        /// <summary>
        /// The first read gives this renderer its own copy of the shared material.
        /// </summary>
        public Material material
        {
            get
            {
                if (!isInstanced)
                {
                    sharedMaterial = new Material(sharedMaterial);
                    isInstanced = true;
                }

                return sharedMaterial;
            }
        }

        public Material[] materials
        {
            get { return new[] { material }; }
            set { sharedMaterial = value[0]; }
        }

        /// <summary>
        /// The mesh bounds of the object's MeshFilter, around its position.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                var filter = GetComponent<MeshFilter>();
                var size = filter == null || filter.mesh == null ? Vector3.zero : filter.mesh.bounds.size;
                return new Bounds(transform.position, size);
            }
        }
    }
}
