using UnityEngine;

/// <summary>
/// The background music: one track at a time, faded in. This build has no music files: each
/// track is a blank placeholder named after its index.
/// </summary>
public class MusicManager
{
        public static MusicManager s_this = new MusicManager();

        BGMusicIndex? m_current;

        /// <summary>
        /// Starts the track unless it is already playing.
        /// </summary>
        public void PlayByIndex(BGMusicIndex index, float fadeSeconds)
        {
                if(m_current == index)
                        return;
                m_current = index;

                AudioClip clip = new AudioClip();
                clip.name = "Music/" + index;
                AudioSource.PlayClipAtPoint(clip, Vector3.zero);
        }
}
