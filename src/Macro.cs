/// <summary>
/// Facts fixed when the game is built.
/// </summary>
public static class Macro
{
        /// <summary>
        /// The platform this build is made for: a desktop build.
        /// </summary>
        public static PlatformInfo.Platform GetPlatformType()
        {
                return PlatformInfo.Platform.Standalone;
        }
}
