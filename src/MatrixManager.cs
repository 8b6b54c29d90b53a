using System.Collections.Generic;
using GameItems;
using UnityEngine;

/// <summary>
/// Keeps the building matrices: each is a root PlaceItem and the elements snapped onto its build
/// points, by matrix id.
/// </summary>
public class MatrixManager : MonoBehaviour
{
    public static MatrixManager instance;

    /// <summary>Each matrix's elements with the delta of the point each was snapped to.</summary>
    public Dictionary<int, Dictionary<PlaceItem, Vector2>> matrices = new Dictionary<int, Dictionary<PlaceItem, Vector2>>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Records element in matrix matrixId and parents it under root, so a later hit on the element
    /// finds the same root and id. With no root (nothing was snapped to) the element is recorded
    /// under the id given and stays where it is.
    /// </summary>
    public void NewElement(PlaceItem root, PlaceItem element, int matrixId, Vector2 delta)
    {
        element.matrixId = matrixId;
        if (root != null)
            element.transform.SetParent(root.transform);
        if (!matrices.ContainsKey(matrixId))
            matrices[matrixId] = new Dictionary<PlaceItem, Vector2>();
        matrices[matrixId][element] = delta;
    }
}
