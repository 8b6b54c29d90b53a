// Stand-in for the Unity engine: maths, physics, rendering, audio, animation, navigation.
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return default(Vector2); } }
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return a; }
        public static implicit operator Vector2(Vector3 v) { return default(Vector2); }
        public static implicit operator Vector3(Vector2 v) { return default(Vector3); }
        public static bool operator ==(Vector2 a, Vector2 b) { return false; }
        public static bool operator !=(Vector2 a, Vector2 b) { return false; }
        public override bool Equals(object o) { return false; }
        public override int GetHashCode() { return 0; }
    }
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return default(Vector3); } }
        public static Vector3 one { get { return default(Vector3); } }
        public static Vector3 up { get { return default(Vector3); } }
        public static Vector3 down { get { return default(Vector3); } }
        public static Vector3 forward { get { return default(Vector3); } }
        public static Vector3 right { get { return default(Vector3); } }
        public float magnitude { get { return 0; } }
        public float sqrMagnitude { get { return 0; } }
        public Vector3 normalized { get { return this; } }
        public static float Distance(Vector3 a, Vector3 b) { return 0; }
        public static Vector3 Normalize(Vector3 value) { return value; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return a; }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return a; }
        public static Vector3 operator -(Vector3 a) { return a; }
        public static Vector3 operator *(Vector3 a, float d) { return a; }
        public static Vector3 operator *(float d, Vector3 a) { return a; }
        public static Vector3 operator /(Vector3 a, float d) { return a; }
        public static bool operator ==(Vector3 a, Vector3 b) { return false; }
        public static bool operator !=(Vector3 a, Vector3 b) { return false; }
        public override bool Equals(object o) { return false; }
        public override int GetHashCode() { return 0; }
    }
    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return default(Quaternion); } }
        public Vector3 eulerAngles { get { return default(Vector3); } set { } }
        public static Quaternion Euler(float x, float y, float z) { return default(Quaternion); }
        public static Quaternion Euler(Vector3 euler) { return default(Quaternion); }
        public static Quaternion LookRotation(Vector3 forward) { return default(Quaternion); }
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) { return default(Quaternion); }
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return a; }
        public static Quaternion operator *(Quaternion lhs, Quaternion rhs) { return lhs; }
        public static Vector3 operator *(Quaternion rotation, Vector3 point) { return point; }
    }
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return default(Color); } }
        public static Color black { get { return default(Color); } }
        public static Color red { get { return default(Color); } }
        public static Color green { get { return default(Color); } }
        public static Color blue { get { return default(Color); } }
        public static Color gray { get { return default(Color); } }
        public static Color clear { get { return default(Color); } }
        public static Color Lerp(Color a, Color b, float t) { return a; }
        public static Color operator +(Color a, Color b) { return a; }
        public static Color operator -(Color a, Color b) { return a; }
        public static Color operator /(Color a, float b) { return a; }
        public static implicit operator Color32(Color c) { return default(Color32); }
    }
    public struct Color32 { public byte r, g, b, a; }
    public struct Mathf
    {
        public const float PI = 3.14159274f;
        public static float Abs(float f) { return f; }
        public static bool Approximately(float a, float b) { return false; }
        public static float Clamp(float value, float min, float max) { return value; }
        public static int Clamp(int value, int min, int max) { return value; }
        public static float Cos(float f) { return f; }
        public static float Sin(float f) { return f; }
        public static float Lerp(float a, float b, float t) { return a; }
        public static float Pow(float f, float p) { return f; }
        public static float Repeat(float t, float length) { return t; }
        public static float Sign(float f) { return f; }
    }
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
