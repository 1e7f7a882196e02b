// Stand-in for Unity's rendering objects: renderers keep their materials, bones, mesh and blend-shape weights; meshes, textures and sprites are placeholders; a material keeps its colour.
using System;

namespace UnityEngine
{
    public class Mesh : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];

        /// <summary>
        /// The getter returns the stored first material itself, while Unity's getter gives the
        /// renderer its own copy of the shared material on first access.
        /// </summary>
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[] { new Material() };
                }
                return m_Materials[0];
            }
            set
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                m_Materials[0] = value;
            }
        }

        public Material[] materials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        float[] m_BlendShapeWeights = new float[0];

        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
        public Mesh sharedMesh { get; set; }

        public float GetBlendShapeWeight(int index)
        {
            return index >= 0 && index < m_BlendShapeWeights.Length ? m_BlendShapeWeights[index] : 0f;
        }

        public void SetBlendShapeWeight(int index, float value)
        {
            if (index < 0)
            {
                return;
            }
            if (index >= m_BlendShapeWeights.Length)
            {
                Array.Resize(ref m_BlendShapeWeights, index + 1);
            }
            m_BlendShapeWeights[index] = value;
        }
    }
}
