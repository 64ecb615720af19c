// TEMPORARY shells (engine core helper replaces these)
namespace UnityEngine
{
    public class Object { }
    public class Component : Object { }
    public class Behaviour : Component { }
    public class MonoBehaviour : Behaviour { }
    public class GameObject:Object{} public class Texture:Object{} public class Mesh:Object{}
}
namespace UnityEngine.SceneManagement { public static class SceneManager { } }
