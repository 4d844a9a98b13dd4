/*
 * Makes the Image ignore clicks on pixels whose alpha is below alphaTestThreshold; it is read once
 * in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class DoAlphaTest : MonoBehaviour
{
    private void Awake()
    {
        GetComponent<Image>().alphaHitTestMinimumThreshold = alphaTestThreshold;
    }

    public float alphaTestThreshold = 0.05f;
}
