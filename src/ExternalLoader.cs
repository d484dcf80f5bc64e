using UnityEngine;

/// <summary>
/// Pictures that are not in the build (announcements, packs). This build has no picture
/// files: each is a blank placeholder named after its folder and name.
/// </summary>
public class ExternalLoader
{
        public enum ImageType
        {
                JPG,
                PNG
        }

        // A pack picture: a PNG of the size its art has.
        public static Sprite LoadSprite(string folder, string name)
        {
                return LoadSprite(folder, name, 0, 0, ImageType.PNG);
        }

        public static Sprite LoadSprite(string folder, string name, int width, int height, ImageType type)
        {
                Sprite sprite = new Sprite();
                sprite.name = folder + "/" + name + "." + type.ToString().ToLowerInvariant();
                return sprite;
        }
}
