using UnityEngine;

/// <summary>
/// Plays sound effects. This build has no sound files: each clip is a blank placeholder named
/// after its sound.
/// </summary>
public static class SoundPlayer
{
        public static void Play(string name)
        {
                PlayClip(name);
        }

        /// <summary>
        /// Plays one of the variants name1 .. name[count], picked at random.
        /// </summary>
        public static void Play(string name, int count)
        {
                PlayClip(name + (MainGameRoot.s_rng.Next(count) + 1));
        }

        public static void PlayFromResources(string path)
        {
                PlayClip(path);
        }

        static void PlayClip(string name)
        {
                AudioClip clip = new AudioClip();
                clip.name = name;
                AudioSource.PlayClipAtPoint(clip, Vector3.zero);
        }
}
