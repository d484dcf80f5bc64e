using System.Collections;
using UnityEngine;

/// <summary>
/// Downloads asset bundles from the server. This build's bundles hold nothing: each is a blank
/// placeholder named after its file.
/// </summary>
public static class AssetBundleLoader
{
        public delegate void LoadedDelegate(AssetBundle bundle, string error);

        /// <summary>
        /// A coroutine: after the download frame, calls back with the bundle, or with null and
        /// the reason when it can't be had.
        /// </summary>
        public static IEnumerator LoadAssetBundle(string fileName, int? version, LoadedDelegate onLoaded)
        {
                yield return null;

                if(version == null)
                {
                        onLoaded(null, "No version for " + fileName);
                        yield break;
                }

                if(!ServerFactory.GetServer().RequestAssetBundle(fileName, version.Value))
                {
                        onLoaded(null, fileName + " is not on the server");
                        yield break;
                }

                AssetBundle bundle = new AssetBundle();
                bundle.name = fileName;
                onLoaded(bundle, null);
        }
}
