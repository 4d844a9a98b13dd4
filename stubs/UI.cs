// Stand-in for Unity's UnityEngine.UI, EventSystems, Events, Rendering and SceneManagement (plain fields, nothing renders).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    // A plain static instance; the host sets the selected object as a click would.
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; } = new EventSystem();
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.Rendering
{
    public enum StencilOp { Keep = 0 }
    public enum CompareFunction { Equal = 3, NotEqual = 6 }
    [Flags] public enum ColorWriteMask { All = 15 }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public Material material;
    }

    public class MaskableGraphic : Graphic
    {
        public bool maskable = true;
        protected bool m_ShouldRecalculateStencil = true;
        protected int m_StencilValue;
        protected Material m_MaskMaterial;

        // Nothing renders; HoleImage overrides this with its own stencil material.
        public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public float alphaHitTestMinimumThreshold;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Mask : UIBehaviour { }

    public static class MaskUtilities
    {
        // The root of the hierarchy stands for the root canvas.
        public static Transform FindRootSortOverrideCanvas(Transform start)
        {
            var t = start;
            while (!(t.parent is null)) t = t.parent;
            return t;
        }

        // Active Mask components on the ancestors, up to and including stopAfter.
        public static int GetStencilDepth(Transform transform, Transform stopAfter)
        {
            int depth = 0;
            if (transform == stopAfter) return depth;
            for (var t = transform.parent; !(t is null); t = t.parent)
            {
                var m = t.GetComponent<Mask>();
                if (m != null && m.IsActive()) depth++;
                if (t == stopAfter) break;
            }
            return depth;
        }
    }

    // A new material copying the base one, with the stencil settings recorded as ints.
    public static class StencilMaterial
    {
        public static Material Add(Material baseMat, int stencilID, StencilOp operation, CompareFunction compareFunction,
            ColorWriteMask colorWriteMask, int readMask, int writeMask)
        {
            if ((stencilID <= 0 && colorWriteMask == ColorWriteMask.All) || baseMat == null) return baseMat;
            var m = new Material(baseMat);
            m.SetInt("_Stencil", stencilID);
            m.SetInt("_StencilOp", (int)operation);
            m.SetInt("_StencilComp", (int)compareFunction);
            m.SetInt("_StencilReadMask", readMask);
            m.SetInt("_StencilWriteMask", writeMask);
            m.SetInt("_ColorMask", (int)colorWriteMask);
            return m;
        }
        // Materials are not pooled here, so there is nothing to release.
        public static void Remove(Material customMat) { }
    }

    // value and captionText are plain: setting value does not refresh the caption.
    public class Dropdown : UIBehaviour
    {
        [Serializable]
        public class OptionData
        {
            public string text;
        }
        public List<OptionData> options = new List<OptionData>();
        public int value;
        public Text captionText;
    }

    public class InputField : UIBehaviour
    {
        public string text = "";
    }

    public class Toggle : UIBehaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public GameObject[] GetRootGameObjects() => EngineLoop.RootObjects();
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();

        public static void Register(int buildIndex, Action build) => builders[buildIndex] = build;

        // Between frames it loads at once; inside a frame at the end of that frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (!builders.ContainsKey(sceneBuildIndex))
                Debug.LogError("Scene with build index: " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings");
            else if (EngineLoop.inFrame) EngineLoop.pendingScene = sceneBuildIndex;
            else Load(sceneBuildIndex);
        }

        internal static void Load(int buildIndex)
        {
            EngineLoop.LoadScene(builders[buildIndex]);
        }

        public static Scene GetActiveScene() => new Scene();
    }
}
