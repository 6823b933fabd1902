// A small working replacement for Easy Save 2 (ES2), the save library the game uses, which no
// registry serves: only the members that Store calls. An identifier is "file" or
// "file?encrypt=true&password=P&tag=T"; a file under Application.persistentDataPath holds values
// by tag, and with encrypt=true it is AES-encrypted with a key made from the password.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    class Id
    {
        public string path, tag, password;

        public Id(string identifier)
        {
            var parts = identifier.Split('?');
            path = Path.Combine(Application.persistentDataPath, parts[0]);
            var query = parts.Skip(1).SelectMany(q => q.Split('&')).Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]);
            query.TryGetValue("tag", out tag);
            if (query.TryGetValue("encrypt", out var encrypt) && encrypt == "true") password = query["password"];
        }
    }

    static Dictionary<string, string> Read(Id id)
    {
        if (!File.Exists(id.path)) return new Dictionary<string, string>();
        var data = File.ReadAllBytes(id.path);
        return JsonSerializer.Deserialize<Dictionary<string, string>>(id.password == null ? data : Crypt(id.password, data, false));
    }

    static void Write(Id id, Dictionary<string, string> values)
    {
        // Values are stored as JSON strings keyed by tag, while Easy Save 2 writes its own binary
        // format.
        var data = JsonSerializer.SerializeToUtf8Bytes(values);
        File.WriteAllBytes(id.path, id.password == null ? data : Crypt(id.password, data, true));
    }

    static byte[] Crypt(string password, byte[] data, bool encrypt)
    {
        var iv = encrypt ? RandomNumberGenerator.GetBytes(16) : data[..16];
        using var aes = Aes.Create();
        aes.Key = Rfc2898DeriveBytes.Pbkdf2(password, iv, 10000, HashAlgorithmName.SHA256, 32);
        return encrypt ? iv.Concat(aes.EncryptCbc(data, iv)).ToArray() : aes.DecryptCbc(data[16..], iv);
    }

    static string Text(float f) => f.ToString("R", CultureInfo.InvariantCulture);

    public static void Save<T>(T value, string identifier)
    {
        var id = new Id(identifier);
        var values = Read(id);
        values[id.tag] = value is Transform t
            ? string.Join(",", new[] { t.position.x, t.position.y, t.position.z, t.rotation.x, t.rotation.y, t.rotation.z, t.rotation.w }.Select(Text))
            : System.Convert.ToString(value, CultureInfo.InvariantCulture);
        Write(id, values);
    }

    public static T Load<T>(string identifier)
    {
        var id = new Id(identifier);
        return (T)System.Convert.ChangeType(Read(id)[id.tag], typeof(T), CultureInfo.InvariantCulture);
    }

    public static void Load<T>(string identifier, Transform transform)
    {
        var id = new Id(identifier);
        var f = Read(id)[id.tag].Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        transform.position = new Vector3(f[0], f[1], f[2]);
        transform.rotation = new Quaternion(f[3], f[4], f[5], f[6]);
    }

    public static bool Exists(string identifier)
    {
        var id = new Id(identifier);
        return File.Exists(id.path) && (id.tag == null || Read(id).ContainsKey(id.tag));
    }

    /// <summary>
    /// Any tag in the identifier is ignored and the whole file is removed; Easy Save 2 deletes only
    /// the tagged value when a tag is given.
    /// </summary>
    public static void Delete(string identifier) => File.Delete(new Id(identifier).path);
}
