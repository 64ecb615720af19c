// TEMPORARY shells (engine math/UI helper replaces these)
namespace UnityEngine { public struct Vector2{} public struct Vector3{} public struct Ray{} public struct Quaternion{} public struct Plane{} }
namespace UnityEngine.UI { public class Text : Component { } }
