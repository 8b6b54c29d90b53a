/*
 * Snapshots a GameObject's world position and rotation, with a caller-given path, into plain float
 * fields of [Serializable] classes. It rebuilds Unity Vector3 and Quaternion values from those
 * fields on request. The constructor leaves objectType at null.
 */
using System;
using UnityEngine;

[Serializable]
public class SerialObject
{
    readonly string objectPath;
    readonly SerialVector position;
    readonly SerialQuaternion rotation;
    public string objectType;


    /// <summary>
    /// The values are copied at call time, so later moves of obj do not change the snapshot.
    /// </summary>
    public SerialObject(GameObject obj, string nameObject)
    {
        position = new SerialVector(obj.transform.position);
        rotation = new SerialQuaternion(obj.transform.rotation);
        objectPath = nameObject;        
    }

    public string GetObjectPath()
    {
        return objectPath;
    }

     public Vector3 GetPosition()
    {
        return position.GetPosition();
    }

     public Quaternion GetRotation()
    {
        return rotation.GetRotation();
    }


    [Serializable]
    public class SerialColor
    {
        private readonly float R;
        private readonly float G;
        private readonly float B;
        private readonly float A;

        public SerialColor(Color color)
        {
            R = color.r;
            G = color.g;
            B = color.b;
            A = color.a;
        }

        public Color GetColor()
        {
            return new Color(R, G, B, A);
        }
    }

    [Serializable]
    public class SerialVector
    {
        private float X;
        private float Y;
        private float Z;
        public SerialVector(Vector3 pos)
        {
            X = pos.x;
            Y = pos.y;
            Z = pos.z;
        }

        /// <summary>
        /// Returns a new Vector3 on each call, so changing it does not alter the stored floats.
        /// </summary>
        public Vector3 GetPosition()
        {
            return new Vector3(X,Y,Z);
        }
    }

    [Serializable]
    public class SerialQuaternion
    {
        private float W;
        private float X;
        private float Y;
        private float Z;

        public SerialQuaternion(Quaternion qua)
        {
            W = qua.w;
            X = qua.x;
            Y = qua.y;
            Z = qua.z;
        }

        public Quaternion GetRotation()
        {
            // Unity's Quaternion constructor takes x, y, z, w, so W, though stored first, is
            // passed last here.
            return new Quaternion(X,Y,Z,W);
        }
    }
}
