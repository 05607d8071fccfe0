using UnityEngine;
using System;

/// <summary>
/// EnumLabel用属性
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum)]
public class EnumLabelAttribute : PropertyAttribute
{
    /// <summary>
    /// enumの値に付加するラベル名
    /// </summary>
    public string label = null;

    /// <summary>
    /// 列挙型表示順序
    /// </summary>
    public int[] order = new int[0];

    /// <summary>
    /// EnumLabelAttribute constructor
    /// </summary>
    /// <param name="label">label</param>
    public EnumLabelAttribute(string label)
    {
        // Single-argument form leaves order as an empty array, so order is never null.
        this.label = label;
    }

    /// <summary>
    /// EnumLabelAttribute constructor
    /// </summary>
    /// <param name="label">Label.</param>
    /// <param name="order">Order.</param>
    public EnumLabelAttribute(string label, params int[] order)
    {
        this.label = label;
        // params lets callers list display order values inline, for example EnumLabel("x", 2, 0,
        // 1).
        this.order = order;
    }
}
