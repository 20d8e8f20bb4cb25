using System;
using System.Collections.Generic;
using System.IO;

namespace BeldeRen
{
    /// <summary>
    /// Finds the Resources path of a file by its name, so callers never spell out folders. The
    /// table is built once, on first use, from the Resources folder that ships beside the program:
    /// every file is listed under its name with extension, and the value is the path
    /// Resources.Load takes (relative, '/' separated, without extension). A name that is not in
    /// the table gives an empty string.
    /// </summary>
    public static class PathManager
    {
        private const string RESOURCES_FOLDER = "Resources";

        private static readonly string[] IMAGE_EXTENSIONS = { ".png", ".jpg" };
        private static readonly string[] VIDEO_EXTENSIONS = { ".mp4", ".webm" };

        private static Dictionary<string, string> _paths;

        private static Dictionary<string, string> Paths
        {
            get
            {
                if (_paths == null)
                {
                    Build();
                }
                return _paths;
            }
        }

        /// <summary>
        /// On two files of the same name the first one found is kept and the other is reported.
        /// </summary>
        private static void Build()
        {
            _paths = new Dictionary<string, string>();

            string root = Path.Combine(AppContext.BaseDirectory, RESOURCES_FOLDER);
            if (!Directory.Exists(root))
            {
                Log.Warning("[PathManager] Resources 폴더를 찾을 수 없습니다. {0}", root);
                return;
            }

            string[] files = Directory.GetFiles(root, "*", SearchOption.AllDirectories);
            Array.Sort(files, StringComparer.Ordinal);
            for (int i = 0; i < files.Length; i++)
            {
                string fileName = Path.GetFileName(files[i]);
                string relativePath = Path.GetRelativePath(root, files[i]);
                string resourcePath = Path.ChangeExtension(relativePath, null).Replace(Path.DirectorySeparatorChar, '/');

                if (_paths.ContainsKey(fileName))
                {
                    Log.Warning("[PathManager] 같은 이름의 리소스가 이미 등록되어 있습니다. {0} ({1})", fileName, resourcePath);
                    continue;
                }

                _paths.Add(fileName, resourcePath);
            }
        }

        /// <summary>
        /// fileName carries its extension, for example "Character.json".
        /// </summary>
        public static string Lookup(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }

            if (Paths.TryGetValue(fileName, out string path))
            {
                return path;
            }

            return string.Empty;
        }

        public static string FindPrefabPath(string prefabName)
        {
            return Lookup(prefabName + ".prefab");
        }

        public static string FindAtlasPath(string atlasName)
        {
            return Lookup(atlasName + ".spriteatlas");
        }

        public static string FindMaterialPath(string materialName)
        {
            return Lookup(materialName + ".mat");
        }

        public static string FindAssetPath(string assetName)
        {
            return Lookup(assetName + ".asset");
        }

        public static string FindImagePath(string imageName)
        {
            return Lookup(imageName, IMAGE_EXTENSIONS);
        }

        public static string FindVideoPath(string videoName)
        {
            return Lookup(videoName, VIDEO_EXTENSIONS);
        }

        private static string Lookup(string name, string[] extensions)
        {
            for (int i = 0; i < extensions.Length; i++)
            {
                string path = Lookup(name + extensions[i]);
                if (!string.IsNullOrEmpty(path))
                {
                    return path;
                }
            }

            return string.Empty;
        }
    }
}
