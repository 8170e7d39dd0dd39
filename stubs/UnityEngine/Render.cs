// A stand-in for Unity: materials, renderers, sprites and sound, as placeholders with names.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material(string name) => this.name = name;

        public Material(Material source) : this(source.name)
        {
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
        public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out Vector2 offset) ? offset : Vector2.zero;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        [NonSerialized] bool ownsMaterial;

        /// <summary>This renderer's own copy of its material, made at the first read.</summary>
        public Material material
        {
            get
            {
                if (!ownsMaterial && sharedMaterial != null)
                {
                    sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
                    ownsMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                ownsMaterial = true;
            }
        }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// A Sprite is built here from a name alone; Unity's Sprite has no public constructor and
        /// comes from Sprite.Create or an asset.
        /// </summary>
        public Sprite(string name) => this.name = name;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>The speaker: the clip's name goes to the console.</summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("[sound] " + clip.name);
    }
}
