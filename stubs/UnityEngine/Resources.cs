// Stand-in for UnityEngine.Resources and TextAsset: assets from the Resources folder next to the build (or
// GAME_RESOURCES_PATH): .json views/ScriptableObjects (format in ViewLoader.cs), images as placeholder Sprites/
// Texture2Ds, sounds as placeholder AudioClips, text files as TextAssets. Missing gives null; assets are cached.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine;

public class TextAsset : Object
{
    readonly byte[] m_Bytes;
    public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }
    internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
    public string text => Encoding.UTF8.GetString(m_Bytes);
    public byte[] bytes => m_Bytes;
    public override string ToString() => text;
}

public static class Resources
{
    /// <summary>
    /// Text assets are looked for only with these extensions, while Unity also imports .html, .htm,
    /// .yaml and .fnt files as TextAssets.
    /// </summary>
    static readonly string[] ImageExts = { ".png", ".jpg", ".jpeg" }, AudioExts = { ".wav", ".mp3", ".ogg" },
                             TextExts = { ".txt", ".json", ".xml", ".bytes", ".csv" };
    static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
    static readonly JsonDocumentOptions s_JsonOptions = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

    static string Root
    {
        get
        {
            string env = Environment.GetEnvironmentVariable("GAME_RESOURCES_PATH");
            return string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "Resources") : env;
        }
    }

    public static Object Load(string path) => Load(path, typeof(Object));
    public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
    public static Object Load(string path, Type type)
    {
        path = (path ?? "").Replace('\\', '/').Trim('/');
        if (type == typeof(Sprite)) return Cached("sprite", path, LoadSprite);
        // A Texture request gives a 1x1 Texture2D named after the file, never the image's pixels
        // or size, unlike Unity, which loads the image itself.
        if (typeof(Texture).IsAssignableFrom(type)) return Cached("texture", path, p => Placeholder(p, ImageExts, n => new Texture2D(1, 1) { name = n }));
        if (type == typeof(AudioClip)) return Cached("audio", path, p => Placeholder(p, AudioExts, AudioClip.CreatePlaceholder));
        if (type == typeof(TextAsset)) return Cached("text", path, p => FindFile(p, TextExts) is string f ? new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(p) } : null);
        Object asset = Cached("json", path, LoadJson);
        if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
        if (asset != null || type != typeof(Object)) return type.IsInstanceOfType(asset) ? asset : null;
        return Load(path, typeof(Texture2D)) ?? Load(path, typeof(AudioClip)) ?? Load(path, typeof(TextAsset));
    }

    // Every asset of that type in the folder and its subfolders (sprite list files give their sprites).
    public static T[] LoadAll<T>(string path) where T : Object
    {
        path = (path ?? "").Replace('\\', '/').Trim('/');
        string dir = FindDir(path);
        IEnumerable<string> assets = dir == null ? new[] { path }
            : Directory.EnumerateFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (path + "/" + Path.ChangeExtension(Path.GetRelativePath(dir, f), null).Replace('\\', '/')).Trim('/')).Distinct();
        var found = new List<Object>();
        foreach (string asset in assets)
        {
            List<string> atlas = typeof(T) == typeof(Sprite) ? AtlasNames(asset) : null;
            if (atlas != null) found.AddRange(atlas.Select(n => Load(asset + "/" + n, typeof(Sprite))));
            else found.Add(Load(asset, typeof(T)));
        }
        return found.OfType<T>().Distinct().ToArray();
    }

    internal static void ClearCache() => s_Cache.Clear();

    static Object Cached(string kind, string path, Func<string, Object> load)
    {
        string key = kind + "|" + path;
        if (!s_Cache.TryGetValue(key, out Object o) || Object.IsNull(o)) s_Cache[key] = o = load(path);
        return Object.IsNull(o) ? null : o;
    }

    static Object Placeholder(string path, string[] exts, Func<string, Object> make) => FindFile(path, exts) == null ? null : make(Path.GetFileName(path));

    // An image file, or a name listed in the sprite list file of the parent path.
    static Object LoadSprite(string path)
    {
        int slash = path.LastIndexOf('/');
        return Placeholder(path, ImageExts, Sprite.CreatePlaceholder)
            ?? (slash > 0 && AtlasNames(path.Substring(0, slash))?.Contains(path.Substring(slash + 1)) == true ? Sprite.CreatePlaceholder(path.Substring(slash + 1)) : null);
    }

    static List<string> AtlasNames(string path)
    {
        if (FindFile(path, ".json") is not string file) return null;
        using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), s_JsonOptions);
        return doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty("sprites", out JsonElement list)
            ? list.EnumerateArray().Select(e => e.GetString()).ToList() : null;
    }

    static Object LoadJson(string path)
    {
        if (FindFile(path, ".json") is not string file) return null;
        try
        {
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), s_JsonOptions);
            return ViewLoader.LoadAsset(doc.RootElement, Path.GetFileName(path));
        }
        catch (JsonException e) { Debug.LogError("Resources: bad JSON in " + file + ": " + e.Message); return null; }
    }

    internal static JsonDocument ReadJson(string path) =>
        FindFile(path, ".json") is string file ? JsonDocument.Parse(File.ReadAllText(file), s_JsonOptions) : null;

    // Resources paths are case-insensitive in Unity; exact names are tried first.
    static string FindFile(string path, params string[] exts)
    {
        foreach (string ext in exts)
            if (File.Exists(Path.Combine(Root, path + ext))) return Path.Combine(Root, path + ext);
        int slash = path.LastIndexOf('/');
        string dir = FindDir(slash < 0 ? "" : path.Substring(0, slash)), name = path.Substring(slash + 1);
        return dir == null ? null : Directory.EnumerateFiles(dir)
            .FirstOrDefault(f => exts.Any(e => string.Equals(Path.GetFileName(f), name + e, StringComparison.OrdinalIgnoreCase)));
    }

    static string FindDir(string path)
    {
        string dir = Root;
        foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            if (dir == null || !Directory.Exists(dir)) return null;
            dir = Directory.Exists(Path.Combine(dir, part)) ? Path.Combine(dir, part)
                : Directory.EnumerateDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
        }
        return dir != null && Directory.Exists(dir) ? dir : null;
    }
}
