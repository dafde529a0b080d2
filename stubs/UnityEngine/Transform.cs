// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy and local/world placement.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    internal Transform m_Parent;
    internal List<Transform> m_Children = new List<Transform>();
    internal Vector3 m_LocalPosition;
    internal Quaternion m_LocalRotation = Quaternion.identity;
    internal Vector3 m_LocalScale = Vector3.one;

    public Transform parent { get => m_Parent; set => SetParent(value, true); }
    public Transform root => m_Parent is null ? this : m_Parent.root;
    public int childCount => m_Children.Count;
    /// <summary>
    /// An index out of range throws ArgumentOutOfRangeException from the list here, where Unity
    /// throws a UnityException.
    /// </summary>
    public Transform GetChild(int index) => m_Children[index];
    public void SetAsLastSibling()
    {
        // For a root object this does nothing, while Unity moves the object to the end of the
        // scene's root order.
        m_Parent?.m_Children.Remove(this);
        m_Parent?.m_Children.Add(this);
    }

    // Children by name along a path "a/b/c"; inactive ones are found too.
    public Transform Find(string path)
    {
        Transform t = this;
        foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            if ((t = t.m_Children.Find(c => c.m_GameObject.name == part)) is null) return null;
        return t;
    }
    public Transform FindChild(string path) => Find(path);

    public void SetParent(Transform parent) => SetParent(parent, true);
    public void SetParent(Transform parent, bool worldPositionStays)
    {
        for (Transform t = parent; t is not null; t = t.m_Parent)
            if (t == this) { Debug.LogError("SetParent: the new parent is a child of " + name); return; }
        Vector3 pos = position, scale = lossyScale;
        Quaternion rot = rotation;
        m_Parent?.m_Children.Remove(this);
        m_Parent = parent;
        parent?.m_Children.Add(this);
        if (worldPositionStays)
        {
            position = pos;
            rotation = rot;
            m_LocalScale = parent is null ? scale : Div(scale, parent.lossyScale);
        }
        Engine.RefreshActive(m_GameObject);
    }

    public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
    public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
    public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
    public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }
    public Vector3 position
    {
        get => m_Parent is null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
        set => m_LocalPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value);
    }
    public Quaternion rotation
    {
        get => m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
        set => m_LocalRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
    }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    /// <summary>
    /// Multiplies the scales per axis down the chain, while Unity's lossyScale also takes rotated
    /// parents into account.
    /// </summary>
    public Vector3 lossyScale => m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

    public Vector3 TransformPoint(Vector3 p)
    {
        Vector3 v = m_LocalRotation * Vector3.Scale(m_LocalScale, p) + m_LocalPosition;
        return m_Parent is null ? v : m_Parent.TransformPoint(v);
    }
    public Vector3 InverseTransformPoint(Vector3 p) =>
        Div(Quaternion.Inverse(m_LocalRotation) * ((m_Parent is null ? p : m_Parent.InverseTransformPoint(p)) - m_LocalPosition), m_LocalScale);

    // Space.Self: the move follows this object's rotation (not its scale).
    public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
    public void Rotate(float xAngle, float yAngle, float zAngle) => m_LocalRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);

    static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

    // AddComponent<RectTransform>: the Transform is replaced by a RectTransform in place.
    internal Transform AsType(Type type)
    {
        if (type.IsInstanceOfType(this)) return this;
        var rt = (Transform)Activator.CreateInstance(type);
        (rt.m_Parent, rt.m_Children, rt.m_LocalPosition, rt.m_LocalRotation, rt.m_LocalScale, rt.m_GameObject) =
            (m_Parent, m_Children, m_LocalPosition, m_LocalRotation, m_LocalScale, m_GameObject);
        if (m_Parent is not null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = rt;
        foreach (Transform c in m_Children) c.m_Parent = rt;
        m_GameObject.m_Components[m_GameObject.m_Components.IndexOf(this)] = m_GameObject.m_Transform = rt;
        m_Destroyed = true;
        return rt;
    }
}

/// <summary>
/// Only sizeDelta is kept, while Unity's RectTransform also has anchors, pivot, anchoredPosition
/// and rect, which this stub lacks.
/// </summary>
public class RectTransform : Transform
{
    [SerializeField] Vector2 m_SizeDelta = new Vector2(100f, 100f);
    public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
}
