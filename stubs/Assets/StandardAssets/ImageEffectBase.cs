// Stand-in for Standard Assets' ImageEffectBase: the base of a camera image effect, which gives
// its subclass the material it renders with. The real one builds the material from a shader; here
// it is a plain material, made on first use. The subclasses' OnRenderImage is never called,
// since nothing is rendered.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    private Material m_Material;

    protected Material material
    {
        get
        {
            if (m_Material == null)
            {
                m_Material = new Material();
            }
            return m_Material;
        }
    }
}
