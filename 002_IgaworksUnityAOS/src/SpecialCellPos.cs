/*
 * Pairs a board cell position with a numeric cell type.
 */
using UnityEngine;

public class SpecialCellPos
{
 public Vector2 cellPos_;
 public uint cellType_;
}
