// Stand-in for the Unity engine: maths, physics, rendering, audio, animation, navigation.
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
    public class Random
    {
        public static float value { get { return 0; } }
        public static Vector3 insideUnitSphere { get { return default(Vector3); } }
        public static float Range(float min, float max) { return min; }
        public static int Range(int min, int max) { return min; }
    }
    public struct Ray { public Ray(Vector3 origin, Vector3 direction) { } }
    public struct RaycastHit
    {
        public Collider collider { get { return null; } }
        public Transform transform { get { return null; } }
        public Vector3 point { get { return default(Vector3); } set { } }
        public Vector3 normal { get { return default(Vector3); } set { } }
        public int triangleIndex { get { return 0; } }
    }
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }
    public class Physics
    {
        public static Vector3 gravity { get { return default(Vector3); } set { } }
        // Called by the frame loop once per fixed step: rigidbodies, trigger messages.
        internal static void Simulate() { }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray, float maxDistance) { return false; }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return null; }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return null; }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return null; }
        public static bool SphereCast(Ray ray, float radius, float maxDistance) { return false; }
        public static bool SphereCast(Ray ray, float radius, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { return false; }
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance) { return null; }
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { return null; }
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { return null; }
        public static RaycastHit[] BoxCastAll(Vector3 center, Vector3 halfExtents, Vector3 direction) { return null; }
        public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return false; }
    }
    public class Collider : Component
    {
        public bool enabled { get { return false; } set { } }
        public bool isTrigger { get { return false; } set { } }
    }
    public class BoxCollider : Collider { public Vector3 center { get; set; } public Vector3 size { get; set; } }
    public class SphereCollider : Collider { public Vector3 center { get; set; } public float radius { get; set; } }
    public class CapsuleCollider : Collider { public Vector3 center { get; set; } public float radius { get; set; } public float height { get; set; } }
    public class MeshCollider : Collider { public bool convex { get; set; } public Mesh sharedMesh { get; set; } }
    public class CharacterController : Collider
    {
        public bool isGrounded { get { return false; } }
        public Vector3 velocity { get { return default(Vector3); } }
        public CollisionFlags Move(Vector3 motion) { return 0; }
    }
    public enum CollisionFlags { None = 0 }
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 position { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; }
        public float angularDrag { get; set; }
        public float mass { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public void AddForce(Vector3 force) { }
        public void AddForce(Vector3 force, ForceMode mode) { }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { }
    }
    public class Renderer : Component
    {
        public bool enabled { get; set; }
        public Material material { get; set; }
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; }
        public bool receiveShadows { get; set; }
        public Rendering.ReflectionProbeUsage reflectionProbeUsage { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public sealed class TrailRenderer : Renderer { }
    public sealed class LineRenderer : Renderer
    {
        public bool useWorldSpace { get; set; }
        public void SetPosition(int index, Vector3 position) { }
    }
    public sealed class MeshFilter : Component { public Mesh mesh { get; set; } }
    public sealed class Mesh : Object
    {
        public Mesh() { }
        public Vector3[] vertices { get; set; }
        public int[] triangles { get; set; }
        public Vector3[] normals { get; set; }
        public Vector2[] uv { get; set; }
    }
    public class Material : Object
    {
        public Material(Material source) { }
        public Shader shader { get; set; }
        public void SetColor(string propertyName, Color color) { }
        public Color GetColor(string propertyName) { return default(Color); }
        public void SetFloat(string propertyName, float value) { }
        public void SetTexture(string propertyName, Texture texture) { }
    }
    public sealed class Shader : Object { }
    public class Texture : Object { }
    public sealed class Texture2D : Texture { }
    public sealed class Sprite : Object { }
    public sealed class Font : Object { }
    public sealed class Camera : Behaviour
    {
        public static Camera main { get { return null; } }
        public float fieldOfView { get; set; }
        public Vector3 WorldToViewportPoint(Vector3 position) { return position; }
        public Ray ScreenPointToRay(Vector3 position) { return default(Ray); }
    }
    public sealed class Light : Behaviour { }
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
    public sealed class AudioClip : Object { }
    public struct AnimatorStateInfo
    {
        public float normalizedTime { get { return 0; } }
        public bool IsName(string name) { return false; }
    }
    public class Animator : Behaviour
    {
        public float speed { get; set; }
        public bool applyRootMotion { get; set; }
        public Vector3 deltaPosition { get { return default(Vector3); } }
        public void SetFloat(string name, float value) { }
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { }
        public float GetFloat(string name) { return 0; }
        public void SetBool(string name, bool value) { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
    }
    public sealed class Animation : Behaviour
    {
        public AnimationClip clip { get; set; }
        public AnimationState this[string name] { get { return null; } }
        public bool Play() { return false; }
        public bool Play(string animation) { return false; }
        public void Stop() { }
        public bool IsPlaying(string name) { return false; }
        public AnimationClip GetClip(string name) { return null; }
    }
    public sealed class AnimationState : TrackedReference { public float speed { get; set; } }
    public class TrackedReference { public static implicit operator bool(TrackedReference exists) { return false; } }
    public sealed class AnimationClip : Object { }
    public struct Keyframe { public Keyframe(float time, float value) { } }
    public sealed class AnimationCurve
    {
        public AnimationCurve(params Keyframe[] keys) { }
        public float Evaluate(float time) { return 0; }
    }
    public sealed class Canvas : Behaviour { }
    public sealed class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
    public struct UIVertex { public Vector3 position; public Color32 color; }
    public sealed class TextGenerator { public int fontSizeUsedForBestFit { get { return 0; } } }
    // Unity <= 5.4: navigation types live in UnityEngine (moved to UnityEngine.AI in 5.5). No file imports UnityEngine.AI.
    public sealed class NavMeshAgent : Behaviour
    {
        public float speed { get; set; }
        public bool SetDestination(Vector3 target) { return false; }
        public void Stop() { }
        public void Resume() { }
    }
    public struct NavMeshHit { public Vector3 position { get { return default(Vector3); } set { } } }
    public sealed class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask) { hit = default(NavMeshHit); return false; }
    }
}
