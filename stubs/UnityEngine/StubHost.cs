// Part of the engine stand-in (not a Unity API): the link between the stand-in and the program that hosts it (host/, tests).
namespace UnityEngine
{
    public static class StubHost
    {
        // What a player would see and hear (texts shown, dialogs, URLs, purchases, sounds); the host prints it.
        public static System.Action<string> Print = s => { };
    }
}
