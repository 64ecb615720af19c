// TEMPORARY shells (GameManager-state helper replaces these)
public static class ZDatabase{} public class SingletonMonoBehaviour<T> : UnityEngine.MonoBehaviour {}
