using UnityEngine;

/// <summary>
/// A transform's position, rotation and scale as plain float fields, so the level JSON stays plain.
/// </summary>
[System.Serializable]
public class CustomTransfom
{
    public ObjectPostion objectPos;
    public ObjectRotation objectRot;
    public ObjectScale objectScale;
}

/// <summary>
/// Three plain floats. The constructors without a transform are for reading the JSON back.
/// </summary>
[System.Serializable]
public class ObjectVector
{
    public float x, y, z;
    public ObjectVector() { }
    public ObjectVector(Vector3 vector) { x = vector.x; y = vector.y; z = vector.z; }
    public Vector3 ToVector3() { return new Vector3(x, y, z); }
}

[System.Serializable]
public class ObjectPostion : ObjectVector
{
    public ObjectPostion() { }
    public ObjectPostion(Transform transform) : base(transform.position) { }
}

[System.Serializable]
public class ObjectRotation : ObjectVector
{
    public ObjectRotation() { }
    public ObjectRotation(Transform transform) : base(transform.eulerAngles) { }
}

[System.Serializable]
public class ObjectScale : ObjectVector
{
    public ObjectScale() { }
    public ObjectScale(Transform transform) : base(transform.localScale) { }
}
