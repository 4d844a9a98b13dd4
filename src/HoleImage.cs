using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>
/// An Image that draws only outside its enclosing masks. It builds the usual stencil material but
/// with NotEqual, so it shows as a hole.
/// </summary>
public class HoleImage : Image
{

    public override Material GetModifiedMaterial(Material baseMaterial)
    {
        Material modifiedMaterial = baseMaterial;

        if (m_ShouldRecalculateStencil)
        {
            var rootCanvas = MaskUtilities.FindRootSortOverrideCanvas(transform);
            m_StencilValue = maskable ? MaskUtilities.GetStencilDepth(transform, rootCanvas) : 0;
            m_ShouldRecalculateStencil = false;
        }

        // if we have a enabled Mask component then it will
        // generate the mask material. This is an optimisation
        // it adds some coupling between components though :(
        var maskComponent = GetComponent<Mask>();
        if (m_StencilValue > 0 && (maskComponent == null || !maskComponent.IsActive()))
        {
            // The read mask is (1 << depth) - 1, e.g. depth 2 gives 3. A write mask of 0 leaves
            // the stencil buffer unchanged.
            var maskMat = StencilMaterial.Add(modifiedMaterial, (1 << m_StencilValue) - 1,StencilOp.Keep,CompareFunction.NotEqual, ColorWriteMask.All, (1 << m_StencilValue) - 1, 0);
            // Release the previous material so StencilMaterial's reference counts stay balanced.
            StencilMaterial.Remove(m_MaskMaterial);
            m_MaskMaterial = maskMat;
            modifiedMaterial = m_MaskMaterial;
        }

        return modifiedMaterial;
    }
}
