// Stand-in for Final IK (RootMotion): the Singleton<T> base and the full-body biped IK's effector weights (no IK is solved).
using System;
using UnityEngine;
namespace RootMotion
{
    public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        static T sInstance;
        public static T instance { get { return sInstance; } }

        protected virtual void Awake()
        {
            if (sInstance != null)
                Debug.LogError(name + " error: already initialized");
            sInstance = (T)this;
        }
    }
}

namespace RootMotion.FinalIK
{
    [Serializable]
    public class IKEffector
    {
        public float positionWeight;
        public float rotationWeight;
    }

    [Serializable]
    public class IKSolverFullBodyBiped
    {
        public IKEffector leftHandEffector { get; } = new IKEffector();
        public IKEffector rightHandEffector { get; } = new IKEffector();
    }

    public class FullBodyBipedIK : MonoBehaviour
    {
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
    }
}
