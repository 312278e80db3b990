/*
 * Holds inspector settings for placing grass on this object's Terrain: shared defaults in
 * GrassSetup and per-prototype entries in GrassDetails. Only data is defined here; the attributes
 * shape how Unity lists and edits it.
 */
using UnityEngine;

namespace MassGrassPlacement
{
    /// <summary>
    /// The Add Component menu lists this under Terrain. RequireComponent makes Unity add a Terrain
    /// alongside it and block removing that Terrain.
    /// </summary>
    [AddComponentMenu("Terrain/Mass Grass Placement")]
    [RequireComponent(typeof(Terrain))]
    
    public class MassGrassPlacement : MonoBehaviour
    {

        /// <summary>
        /// Range attributes bound the inspector sliders only; values set from code are not limited.
        /// </summary>
        [System.Serializable]
        public class Grass_Setup
        {
            [Tooltip("Set how Grass is rendered (Grass, Billboard, or Vertex Lit).")]
            public DetailRenderMode RenderMode;

            [Header("Scale Ranges...")]
            [Tooltip("The default minimum scale values for the Grass.")]
            public Vector2 ScaleMin = new Vector2(0.5f, 0.5f);
            [Tooltip("The default maximum scale values for the Grass.")]
            public Vector2 ScaleMax = new Vector2(1.5f, 1.5f);

            [Header("Color Variations...")]
            [Tooltip("Maximum height of Grass prefab (from 0 to 10).")]
            public Color HealthyColor = Color.white;
            [Tooltip("Maximum height of Grass prefab (from 0 to 10).")]
            public Color DryColor = Color.grey;

            [Header("Grass Details...")]
            [Tooltip("Set amount Grass is affected by the wind (from 0 to 10).")]
            [Range(0f, 10f)]
            public float BendFactor = 0.1f;
            [Tooltip("Set amount Grass is spread out over terrain (from 0 to 10).")]
            [Range(0f, 10f)]
            public float NoiseSpread = 0.1f;

            [Header("Randomization...")]
            [Tooltip("Set the percent chance Grass will be placeed (0% to 100%.")]
            [Range(0f, 100f)]
            public float Threshold = 25f;
            [Tooltip("Use Perlin Noise to determin Grass Threshold placement vs. constant Threshold percentage.")]
            public bool UsePerlinNoise = true;
            /// <summary>
            /// The default of 1 sits at the bottom of the slider's range.
            /// </summary>
            [Tooltip("Set Perlin Noise scaling factor.")]
            [Range(1f, 10000f)]
            public float PerlinScale = 1;
            [Tooltip("Set the density of the Grass objects to be placed (0 to 8).")]
            [Range(0f, 8f)]
            public float GrassDensity = 4f;
        }


        /// <summary>
        /// Two lists share one entry type, one for grasses and one for terrain textures; each entry
        /// has its own scale range and a Plant flag.
        /// </summary>
        [System.Serializable]
        public class GrassDetail
        {
            [System.Serializable]
            public class ArrayDetail
            {
                [Tooltip("Name of Grass prototype.")]
                public string name;
                [Tooltip("Grass Texture.")]
                public Texture2D Texture;
                [Tooltip("Do you want to plant this Grass?")]
                public bool Plant;
                [Tooltip("The minimum scale values fo the Grass.")]
                public Vector2 ScaleMin = new Vector2(0.5f, 0.5f);
                [Tooltip("The maximum scale values fo the Grass.")]
                public Vector2 ScaleMax = new Vector2(1.5f, 1.5f);
            }

            [Tooltip("Details for the Grasses to be planted")]
            public ArrayDetail[] GrassesToPlant;

            [Tooltip("Details for the Terrain Textures to be planted")]
            public ArrayDetail[] TexturesToPlant;
        }

        /// <summary>
        /// Serialized but hidden from the inspector.
        /// </summary>
        [HideInInspector]
        public string Version = "Mass Grass Placement v1.18.02.20";
        [Tooltip("Base settings for all Grass prototypes.")]
        public Grass_Setup GrassSetup;
        [Tooltip("Randomizarion settings for the Grass placement processes")]
        public GrassDetail GrassDetails;
    }
}
