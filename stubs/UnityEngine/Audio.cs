// Stand-in for Unity's AudioClip and AudioSource: a clip is a blank placeholder; playing one prints it.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip != null) EngineHost.Print("[sound] " + clip.name);
        }
    }
}
